// Stand-in for the maker's settings engine (RaltaLia.Settings): a Setting is the object that a
// property grid shows; each property has a SettingModifier that reads and writes it, raises
// SettingsChanged, and carries its visibility, read-only state, range and translated texts.
// The real library is not to be had.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Settings
{
	public enum StartStopStatus
	{
		Stop,
		Start,
		STOP = Stop
	}

	public class SettingEventArgs : EventArgs
	{
		public SettingEventArgs(SettingModifier setting)
		{
			Setting = setting;
		}

		public SettingModifier Setting { get; private set; }
	}

	public delegate void SettingsHandler(object sender, SettingEventArgs args);

	/// <summary>Category (with its display order), name and description keys of a property, or the
	/// key of an enum value's text.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class TranslationAttribute : Attribute
	{
		public TranslationAttribute(string resources, string nameKey)
			: this(resources, 0, "", nameKey, "")
		{
		}

		public TranslationAttribute(string resources, int order, string categoryKey, string nameKey, string descriptionKey)
		{
			Resources = resources;
			Order = order;
			CategoryKey = categoryKey;
			NameKey = nameKey;
			DescriptionKey = descriptionKey;
		}

		public string Resources { get; private set; }
		public int Order { get; private set; }
		public string CategoryKey { get; private set; }
		public string NameKey { get; private set; }
		public string DescriptionKey { get; private set; }
	}

	/// <summary>Range (Bottom..Up) and display format of a property.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ValidationAttribute : Attribute
	{
		public ValidationAttribute(Type type, object bottom, object up, string format, bool exclusive)
		{
			Type = type;
			Bottom = bottom;
			Up = up;
			Format = format;
		}

		public Type Type { get; private set; }
		public object Bottom { get; private set; }
		public object Up { get; private set; }
		public string Format { get; private set; }
	}

	/// <summary>Step of a mouse-wheel notch, and the step with Ctrl held.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class StepAttribute : Attribute
	{
		public StepAttribute(float step, float controlStep)
		{
			Step = step;
			ControlStep = controlStep;
		}

		public float Step { get; private set; }
		public float ControlStep { get; private set; }
	}

	/// <summary>A converter that steps a value with the mouse wheel.</summary>
	public interface IStepConverter
	{
		void MouseWheel(int delta, int x, int y, bool controlState, SettingModifier modifier);
	}

	/// <summary>
	/// One property of a Setting.
	/// </summary>
	public class SettingModifier
	{
		private readonly Setting owner;
		private readonly PropertyInfo property;
		private bool visible;
		private bool readOnly;

		internal SettingModifier(Setting owner, string name, PropertyInfo property)
		{
			this.owner = owner;
			this.property = property;
			Name = name;
			DisplayName = name;
			Category = "";
			Description = "";
			if (property == null)
				return;
			BrowsableAttribute browsable = Get<BrowsableAttribute>();
			visible = browsable == null || browsable.Browsable;
			ReadOnlyAttribute ro = Get<ReadOnlyAttribute>();
			readOnly = ro != null && ro.IsReadOnly;
			Validation = Get<ValidationAttribute>();
			Step = Get<StepAttribute>();
			Translation = Get<TranslationAttribute>();
			TypeConverterAttribute tc = Get<TypeConverterAttribute>();
			if (tc != null)
			{
				TypeConverter = Type.GetType(tc.ConverterTypeName);
				if (TypeConverter != null)
				{
					Converter = TypeConverter.GetConstructor(new[] { typeof(Type) }) != null
						? (TypeConverter)Activator.CreateInstance(TypeConverter, property.PropertyType)
						: (TypeConverter)Activator.CreateInstance(TypeConverter);
				}
			}
		}

		public event SettingsHandler SettingsChanged;

		public string Name { get; private set; }

		public string PropertyName
		{
			get { return Name; }
		}

		public string DisplayName { get; internal set; }
		public string Category { get; internal set; }
		public string Description { get; internal set; }

		/// <summary>Type of the property's converter, from its TypeConverter attribute.</summary>
		public Type TypeConverter { get; private set; }

		public TypeConverter Converter { get; private set; }

		public object[] AllowedEnumValues { get; set; }

		internal ValidationAttribute Validation { get; private set; }
		internal StepAttribute Step { get; private set; }
		internal TranslationAttribute Translation { get; private set; }

		internal PropertyInfo Property
		{
			get { return property; }
		}

		public object Up
		{
			get { return Validation != null ? Validation.Up : null; }
		}

		public object Bottom
		{
			get { return Validation != null ? Validation.Bottom : null; }
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				bool changed = visible != (value && property != null);
				visible = value && property != null;
				if (changed)
					owner.OnRefreshNotification();
			}
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				bool changed = readOnly != value;
				readOnly = value;
				if (changed)
					owner.OnRefreshNotification();
			}
		}

		/// <summary>The property's value; every assignment raises SettingsChanged.</summary>
		public object Value
		{
			get { return property != null ? property.GetValue(owner, null) : null; }
			set
			{
				if (property == null)
					return;
				property.SetValue(owner, value, null);
				SettingsHandler handler = SettingsChanged;
				if (handler != null)
					handler(owner, new SettingEventArgs(this));
				owner.OnRefreshNotification();
			}
		}

		private T Get<T>() where T : Attribute
		{
			return (T)Attribute.GetCustomAttribute(property, typeof(T));
		}
	}

	/// <summary>
	/// A group of settings: its public properties, each reached through this[name].
	/// </summary>
	public abstract class Setting : ICustomTypeDescriptor
	{
		private readonly Dictionary<string, SettingModifier> modifiers = new Dictionary<string, SettingModifier>();

		public event EventHandler RefreshNotification;

		public SettingModifier this[string name]
		{
			get
			{
				lock (modifiers)
				{
					SettingModifier modifier;
					if (!modifiers.TryGetValue(name, out modifier))
					{
						PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
						if (property != null && (!property.CanRead || !property.CanWrite))
							property = null;
						modifier = new SettingModifier(this, name, property);
						modifiers.Add(name, modifier);
					}
					return modifier;
				}
			}
		}

		public virtual void WriteSetting(string name)
		{
		}

		public virtual void WriteAllSettings()
		{
		}

		/// <summary>Sets the category, name and description of every property in the UI language.</summary>
		public void Translate()
		{
			foreach (SettingModifier modifier in Modifiers())
			{
				TranslationAttribute t = modifier.Translation;
				if (t == null)
					continue;
				Assembly assembly = GetType().Assembly;
				string category = GetText(assembly, t.Resources, t.CategoryKey);
				// The order puts the categories in place: the grid sorts them by name.
				modifier.Category = new string('\t', t.Order) + category;
				modifier.DisplayName = GetText(assembly, t.Resources, t.NameKey);
				modifier.Description = GetText(assembly, t.Resources, t.DescriptionKey);
			}
			OnRefreshNotification();
		}

		/// <summary>The text of a resource key in the UI language; the key itself if none.</summary>
		public static string GetText(Assembly assembly, string resources, string key)
		{
			if (string.IsNullOrEmpty(key))
				return "";
			string text = null;
			try
			{
				text = new ResourceManager(resources, assembly).GetString(key, CultureInfo.CurrentUICulture);
			}
			catch (MissingManifestResourceException)
			{
			}
			return text ?? key;
		}

		internal void OnRefreshNotification()
		{
			EventHandler handler = RefreshNotification;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private List<SettingModifier> Modifiers()
		{
			List<SettingModifier> list = new List<SettingModifier>();
			foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
					list.Add(this[property.Name]);
			}
			return list;
		}

		#region ICustomTypeDescriptor

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			List<PropertyDescriptor> list = new List<PropertyDescriptor>();
			foreach (SettingModifier modifier in Modifiers())
			{
				if (modifier.Visible)
					list.Add(new SettingPropertyDescriptor(modifier));
			}
			return new PropertyDescriptorCollection(list.ToArray());
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return null;
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return null;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return EventDescriptorCollection.Empty;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return EventDescriptorCollection.Empty;
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		#endregion
	}

	/// <summary>A property of a Setting as the property grid sees it.</summary>
	internal class SettingPropertyDescriptor : PropertyDescriptor
	{
		private readonly SettingModifier modifier;

		public SettingPropertyDescriptor(SettingModifier modifier)
			: base(modifier.Name, null)
		{
			this.modifier = modifier;
		}

		public SettingModifier Modifier
		{
			get { return modifier; }
		}

		public override string DisplayName
		{
			get { return modifier.DisplayName; }
		}

		public override string Category
		{
			get { return modifier.Category; }
		}

		public override string Description
		{
			get { return modifier.Description; }
		}

		public override TypeConverter Converter
		{
			get { return modifier.Converter ?? base.Converter; }
		}

		public override Type ComponentType
		{
			get { return modifier.Property.DeclaringType; }
		}

		public override bool IsReadOnly
		{
			get { return modifier.ReadOnly; }
		}

		public override Type PropertyType
		{
			get { return modifier.Property.PropertyType; }
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override object GetValue(object component)
		{
			return modifier.Value;
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
			modifier.Value = value;
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}

	/// <summary>Enum values shown by their translated text, limited to the allowed values.</summary>
	public class EnumerationConverter : EnumConverter
	{
		private readonly Type enumType;

		public EnumerationConverter(Type type)
			: base(type)
		{
			enumType = type;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			SettingPropertyDescriptor pd = context != null ? context.PropertyDescriptor as SettingPropertyDescriptor : null;
			ArrayList values = new ArrayList();
			IEnumerable source = pd != null && pd.Modifier.AllowedEnumValues != null
				? (IEnumerable)pd.Modifier.AllowedEnumValues : Enum.GetValues(enumType);
			foreach (object value in source)
			{
				if (!values.Contains(value))
					values.Add(value);
			}
			return new StandardValuesCollection(values);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value.GetType() == enumType)
				return Text(value);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
			{
				foreach (object v in Enum.GetValues(enumType))
				{
					if (Text(v) == text)
						return v;
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>The text of an enum value: its first declared name, or the text of its
		/// Translation attribute.</summary>
		private string Text(object value)
		{
			foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (!Equals(field.GetValue(null), value))
					continue;
				TranslationAttribute t = (TranslationAttribute)Attribute.GetCustomAttribute(field, typeof(TranslationAttribute));
				return t == null ? field.Name : Setting.GetText(enumType.Assembly, t.Resources, t.NameKey);
			}
			return value.ToString();
		}
	}

	/// <summary>Number shown in the format of its Validation attribute, kept in its range and
	/// stepped by the mouse wheel.</summary>
	public abstract class NumberTypeConverter : TypeConverter, IStepConverter
	{
		protected abstract object FromDouble(double value);

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			SettingModifier modifier = ModifierOf(context);
			if (destinationType == typeof(string) && value is IFormattable && modifier != null && modifier.Validation != null)
				return ((IFormattable)value).ToString(modifier.Validation.Format, culture);
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text == null)
				return base.ConvertFrom(context, culture, value);
			double number = double.Parse(text, NumberStyles.Float, culture);
			SettingModifier modifier = ModifierOf(context);
			if (modifier != null && modifier.Validation != null &&
				(number < Convert.ToDouble(modifier.Bottom) || number > Convert.ToDouble(modifier.Up)))
			{
				throw new ArgumentOutOfRangeException("value", text + ": " + modifier.Bottom + " .. " + modifier.Up);
			}
			return FromDouble(number);
		}

		public void MouseWheel(int delta, int x, int y, bool controlState, SettingModifier modifier)
		{
			if (modifier.Step == null || delta == 0)
				return;
			double step = controlState ? modifier.Step.ControlStep : modifier.Step.Step;
			double value = Convert.ToDouble(modifier.Value) + delta * step;
			if (modifier.Validation != null)
			{
				value = Math.Max(Convert.ToDouble(modifier.Bottom), Math.Min(Convert.ToDouble(modifier.Up), value));
			}
			modifier.Value = FromDouble(Math.Round(value, 6));
		}

		private static SettingModifier ModifierOf(ITypeDescriptorContext context)
		{
			SettingPropertyDescriptor pd = context != null ? context.PropertyDescriptor as SettingPropertyDescriptor : null;
			return pd != null ? pd.Modifier : null;
		}
	}

	public class FloatTypeConverter : NumberTypeConverter
	{
		protected override object FromDouble(double value)
		{
			return (float)value;
		}
	}

	public class IntTypeConverter : NumberTypeConverter
	{
		protected override object FromDouble(double value)
		{
			return (int)Math.Round(value);
		}
	}
}
