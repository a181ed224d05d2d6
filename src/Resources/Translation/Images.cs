/*
 * Loads the SellaRex image resource assembly that matches the current UI language and returns
 * named JPEG resources from it as bitmaps. ResPath builds the path from three parts: the entry
 * assembly folder, the two-letter language code and the assembly file name. ResAssembly loads that
 * file, falling back to the "en" folder when the file is missing. Each image property reads
 * ResAssembly again and opens one manifest resource stream by its exact name, so the culture in
 * effect at the time of the read picks the folder.
 */
using System.Reflection;
using System.IO;
using System.Diagnostics;

using System.Drawing;

namespace RaltaLia.Instruments.SellaRex.Resources.Translation
{
	/// <summary>
	/// Class to get SellaRex module image objects from resource assembly.
	/// </summary>
	internal class Images
	{
        /// <summary>
        /// Read on each use, so a change of CurrentUICulture during the run affects the next path
        /// built; for a culture such as fr-CA this yields "fr".
        /// </summary>
        internal static string Culture
        {
            get { return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }
        }
        /// <summary>
        /// Begins with a backslash so it can be appended directly after the culture folder name.
        /// </summary>
        private static string res = @"\SellaRex.ExternalRes.dll";
        /// <summary>
        /// Computed once when the class is first used and ends with a backslash, so the culture
        /// name can be appended straight after it.
        /// </summary>
        private static string entryAssemblyFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + @"\";

        /// <summary>
        /// Get the path of the resource assembly for the current culture
        /// </summary>
		internal static string ResPath
		{
			// Example: with a French UI this gives the entry assembly folder plus
			// "fr\SellaRex.ExternalRes.dll".
			get { return entryAssemblyFolder + Culture + res; }
        }

        /// <summary>
        /// Get the assembly ressource 
        /// </summary>
        internal static System.Reflection.Assembly ResAssembly
		{
			get
			{
				Assembly assembly;

                try
                {
                    // Only FileNotFoundException is caught; any other load failure propagates to
                    // the caller of the image property.
                    assembly = Assembly.LoadFrom(ResPath);
                }
				catch(FileNotFoundException ex)
				{
					// Falls back to the English folder; if this load also fails, its exception
					// escapes and the trace line below is not written.
					assembly = Assembly.LoadFrom(entryAssemblyFolder + "en" + @"\" + res);
					Trace.WriteLine("SellaRexImageRes: " + ex.ToString());
				}

				return assembly;
			}
		}

		internal static Bitmap Vector_Control
		{
			get
			{
				// Manifest resource names are matched exactly, with no namespace prefix; a name
				// absent from the assembly gives a null stream.
				Stream stream = ResAssembly.GetManifestResourceStream("Vector_Control.jpg");

				// The stream is handed to Image.FromStream and not closed here, since GDI+ needs
				// it open for the bitmap's lifetime.
				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap Vector_Control_Controller
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("Vector_Control_Controller.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap Vector_Control_Facade
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("Vector_Control_Facade.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Single_Converter
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Single_Converter.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Single_Converter_Controller
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Single_Converter_Controller.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Single_Converter_Facade
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Single_Converter_Facade.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Dual_Converter
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Dual_Converter.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Dual_Converter_Facade
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Dual_Converter_Facade.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Dual_Converter_Controller
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Dual_Converter_Controller.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Dual_Converter_PWM_Controller
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Dual_Converter_PWM_Controller.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		/// <summary>
		/// Same pattern as the other getters: a missing resource yields null, so callers must
		/// handle a null bitmap.
		/// </summary>
		internal static Bitmap DFIG_Scada_Pmsg
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Scada_Pmsg.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
		internal static Bitmap DFIG_Scada_Pmsg_Schematic
		{
			get
			{
				Stream stream = ResAssembly.GetManifestResourceStream("DFIG_Scada_Pmsg_Schematic.jpg");

				if(stream != null)
					return (Bitmap)Image.FromStream(stream);
				else
					return null;
			}
		}
	}
}
