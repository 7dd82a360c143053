/*
 * Hides the bound element when the registry detection method is "KeyExists" or "KeyDoesNotExist",
 * and shows it for any other value, null included.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace MasterWrapper.UI.Detection;

internal class RegistryDetectionMethodToVisibilityConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, string language)
	{
		return (("KeyExists".Equals(value) is false) && ("KeyDoesNotExist".Equals(value) is false)) ? Visibility.Visible : Visibility.Collapsed;
	}

	public object ConvertBack(object value, Type targetType, object parameter, string language)
	{
		throw new NotImplementedException();
	}
}
