/*
 * Parses color text through the WPF ColorConverter and returns opaque red when parsing fails.
 */
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;

namespace CD_Compare.Extensions
{
	public static class ColorExtensions
	{
		/// <summary>
		/// Converts a hex string to a <see cref="Color"/> instance.
		/// </summary>
		/// <param name="strColor">A valid color values in the form of a hex string.</param>
		/// <returns>The <see cref="Color"/> instance with the specified hex string.</returns>
		public static Color ColorFromHexString(this string strColor)
		{
			try
			{
				var c = ColorConverter.ConvertFromString(strColor);
				if (c is Color color)
				{
					return color;
				}
			}
			catch
			{
				// ignored
			}

			// Any exception, or a parse result that is not a Color, ends here with ARGB 255, 255,
			// 0, 0.
			return Color.FromArgb(byte.MaxValue, byte.MaxValue, 0, 0);
		}
	}
}
