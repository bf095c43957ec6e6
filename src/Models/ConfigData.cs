/*
 * Holds the tree-view colors and the logging flag as process-wide static settings, and builds the
 * path of the configuration file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace CD_Compare.Models
{
	public class ConfigData
	{
		public static Color TopicForeColor { get; set; }

		public static Color TopicBackColor { get; set; }

		public static Color TopicItemForeColor { get; set; }

		public static Color TopicItemBackColor { get; set; }

		public static Color DataForeColor { get; set; }

		public static Color DataBackColor { get; set; }

		public static Color SelectedItemForeColor { get; set; }

		public static Color SelectedItemBackColor { get; set; }

		public static bool ResourceLogging { get; set; }

		public static string ConfigFileName
		{
			get
			{
				// The path is the roaming AppData folder, then the assembly's product name, then
				// CD_Compare\CD_Compare.config.
				return Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
					// ReSharper disable once PossibleNullReferenceException
					(typeof(ConfigData).Assembly.GetCustomAttribute(typeof(AssemblyProductAttribute)) as
						AssemblyProductAttribute).Product,
					Resources.Constants.CDCompareConfigFileName);
			}
		}

		/// <summary>
		/// Sets red, green and blue as the foreground colors for topics, topic items and data, and
		/// the system control color as every background. The selected item uses the system control
		/// text color.
		/// </summary>
		public static void InitDefaultColors()
		{
			TopicForeColor = Colors.Red;
			TopicBackColor = SystemColors.ControlColor;

			TopicItemForeColor = Colors.Green;
			TopicItemBackColor = SystemColors.ControlColor;

			DataForeColor = Colors.Blue;
			DataBackColor = SystemColors.ControlColor;

			SelectedItemForeColor = SystemColors.ControlTextColor;
			SelectedItemBackColor = SystemColors.ControlColor;
		}
	}
}
