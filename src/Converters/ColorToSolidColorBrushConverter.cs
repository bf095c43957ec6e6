/*
 * Two-way WPF binding converter between Color and SolidColorBrush. A null value passes through as
 * null, and any other type throws InvalidOperationException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace CD_Compare.Converters
{
	public class ColorToSolidColorBrushConverter : IValueConverter
	{
		public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is null) return null;
			if (value is System.Windows.Media.Color c)
				return new SolidColorBrush(c);
			// ReSharper disable once HeapView.ObjectAllocation.Evident
			throw new InvalidOperationException($"Unsupported type [{value.GetType().Name}]");
		}

		public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is null) return null;
			if (value is SolidColorBrush c) return c.Color;
			// ReSharper disable once HeapView.ObjectAllocation.Evident
			throw new InvalidOperationException($"Unsupported type [{value.GetType().Name}]");
		}
	}
}
