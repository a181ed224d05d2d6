// Stand-in for the maker's localization library (RaltaLia.Localization and the translation
// providers of RaltaLia.Windows.Forms). The real library is not to be had.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Localization
{
	/// <summary>A form or panel that gives the resources its texts come from.</summary>
	public interface ITranslatableContainer
	{
		ResourceManager GetRessMgr();
	}

	public static class LVLanguage
	{
		private static readonly Hashtable providers = Hashtable.Synchronized(new Hashtable());
		private static string language;

		/// <summary>Containers, each with the provider of its translated components.</summary>
		public static Hashtable LanguagePropertyProviderHashtable
		{
			get { return providers; }
		}

		/// <summary>Takes the language of the UI culture as the application's language.</summary>
		public static void InitializeResourceManager()
		{
			language = CultureInfo.CurrentUICulture.Name;
		}

		public static string GetLanguage()
		{
			return string.IsNullOrEmpty(language) ? CultureInfo.CurrentUICulture.Name : language;
		}

		/// <summary>Sets the UI culture and translates every open window.</summary>
		public static void SetLanguage(string name)
		{
			CultureInfo culture = CultureInfo.CreateSpecificCulture(name);
			language = culture.Name;
			Thread.CurrentThread.CurrentUICulture = culture;
			CultureInfo.DefaultThreadCurrentUICulture = culture;
			foreach (Form form in Application.OpenForms)
				Translate(form);
		}

		/// <summary>The translation resources of an assembly.</summary>
		public static ResourceManager GetTranslateResManager(Assembly assembly)
		{
			foreach (string name in assembly.GetManifestResourceNames())
			{
				if (name.EndsWith(".Resources.Translation.Strings.resources"))
					return new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
			}
			return null;
		}

		/// <summary>Sets the texts of the container's components, then lets it translate itself.</summary>
		internal static void Translate(Control control)
		{
			LVLanguagePropertyProvider provider = (LVLanguagePropertyProvider)providers[control];
			ITranslatableContainer container = control as ITranslatableContainer;
			if (provider != null && container != null)
				provider.Translate(container.GetRessMgr());
			if (control is WeifenLuo.WinFormsUI.Docking.DockContent)
				((WeifenLuo.WinFormsUI.Docking.DockContent)control).OnTranslate(control, EventArgs.Empty);
			else if (control is LVModuleForm)
				((LVModuleForm)control).OnTranslate(control, EventArgs.Empty);
			else if (control is LVConnectionsForm)
				((LVConnectionsForm)control).OnTranslate(control, EventArgs.Empty);
			foreach (Control child in control.Controls)
				Translate(child);
		}
	}
}

namespace RaltaLia.Windows.Forms
{
	/// <summary>Gives a component (menu item, form, panel) the resource key of its text.</summary>
	public class LVLanguagePropertyProvider : Component
	{
		private readonly Hashtable keys = new Hashtable();

		public LVLanguagePropertyProvider(IContainer container)
		{
			container.Add(this);
		}

		public void SetTranslationID(object component, string key)
		{
			keys[component] = key;
		}

		internal void Translate(ResourceManager resources)
		{
			if (resources == null)
				return;
			foreach (DictionaryEntry entry in keys)
			{
				string text = resources.GetString((string)entry.Value);
				if (text == null)
					continue;
				if (entry.Key is MenuItem)
					((MenuItem)entry.Key).Text = text;
				else if (entry.Key is Control)
					LVThreadSafe.SetProperty((Control)entry.Key, "Text", text);
			}
		}
	}

	/// <summary>Gives menu items the ids that the module form's commands use.</summary>
	public class LVIdPropertyProvider : Component
	{
		private readonly Hashtable ids = new Hashtable();

		public LVIdPropertyProvider(IContainer container)
		{
			container.Add(this);
		}

		public void SetId(object component, string id)
		{
			ids[component] = id;
		}

		public string GetId(object component)
		{
			return (string)ids[component];
		}
	}

	public class LVModuleMenuEventArgs : EventArgs
	{
		public LVModuleMenuEventArgs(string id)
		{
			Id = id;
		}

		public string Id { get; private set; }
	}

	/// <summary>Main menu whose items report their ids on click and popup.</summary>
	public class LVModuleMenu : MainMenu
	{
		public event EventHandler ItemClick;
		public event EventHandler ItemPopup;

		public LVIdPropertyProvider IdProvider { get; set; }

		public void EnableItemEvents()
		{
			EnableItemEvents(MenuItems);
		}

		private void EnableItemEvents(Menu.MenuItemCollection items)
		{
			foreach (MenuItem item in items)
			{
				item.Click += OnItemClick;
				item.Popup += OnItemPopup;
				EnableItemEvents(item.MenuItems);
			}
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			Raise(ItemClick, sender);
		}

		private void OnItemPopup(object sender, EventArgs e)
		{
			Raise(ItemPopup, sender);
		}

		private void Raise(EventHandler handler, object item)
		{
			string id = IdProvider != null ? IdProvider.GetId(item) : null;
			if (handler != null && id != null)
				handler(item, new LVModuleMenuEventArgs(id));
		}
	}

	/// <summary>Sets control properties on the control's own thread.</summary>
	public static class LVThreadSafe
	{
		public static void SetPropertyFromResKey(Control control, Type stringsType, string key, string property)
		{
			SetPropertyFromResKey(control, stringsType, key, property, null);
		}

		/// <summary>Sets the property to the text of the key in the strings class's resources; a
		/// missing key leaves the property as it is.</summary>
		public static void SetPropertyFromResKey(Control control, Type stringsType, string key, string property, object[] index)
		{
			ResourceManager resources = (ResourceManager)stringsType.GetProperty("ResourceManager",
				BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null);
			string text = resources.GetString(key);
			if (text != null)
				SetProperty(control, property, text);
		}

		public static void SetProperty(Control control, string property, object value)
		{
			if (control.InvokeRequired)
			{
				control.Invoke(new Action<Control, string, object>(SetProperty), control, property, value);
				return;
			}
			control.GetType().GetProperty(property).SetValue(control, value, null);
		}

		public static void Refresh(Control control)
		{
			if (control.InvokeRequired)
			{
				control.BeginInvoke(new Action<Control>(Refresh), control);
				return;
			}
			control.Refresh();
		}
	}

	public static class ControlExtensions
	{
		/// <summary>Sets a property of the control from a resource key of the strings class.</summary>
		public static void SetPropertyFromResKey(this Control control, Type stringsType, string key, string property)
		{
			LVThreadSafe.SetPropertyFromResKey(control, stringsType, key, property, null);
		}
	}
}
