/*
 * Converts 0–255 byte channels to a Unity Color by dividing each by 255; the three-byte overload
 * is fully opaque.
 */
using UnityEngine;

public class ColorHelper
{
	public ColorHelper ()
	{
	}
	
	public static Color CreateColorFromBytes(byte red, byte green, byte blue) {
		return CreateColorFromBytes(red, green, blue, 255);
	}
	
	public static Color CreateColorFromBytes(byte red, byte green, byte blue, byte alpha) {
		return new Color((float)red/255.0f, (float)green/255.0f, (float)blue/255.0f, (float)alpha/255.0f);
	}
}
