// Stands in for the native bridge that reads the device's country codes.
using System;
using System.Globalization;

/// <summary>
/// There is no phone here: no SIM and no mobile network, so those give "". The locale country is
/// the two-letter region of the machine's current culture, or "" when the culture has no region.
/// </summary>
public static class DeviceInfoBridge
{
	public static string GetSimCountry()
	{
		return "";
	}

	public static string GetNetworkCountry()
	{
		return "";
	}

	public static string GetLocaleCountry()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		if (culture.IsNeutralCulture || string.IsNullOrEmpty(culture.Name))
			return "";
		try
		{
			return new RegionInfo(culture.Name).TwoLetterISORegionName;
		}
		catch (ArgumentException)
		{
			return "";
		}
	}
}
