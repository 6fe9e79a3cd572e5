/*
 * Adds a reader for byte-length-prefixed strings, and a helper that wraps a Resources text asset's
 * raw bytes in an in-memory BinaryReader.
 */
using System;
using System.IO;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
using Vector3 = UnityEngine.Vector3;
using GameObject = UnityEngine.GameObject;
using Resources = UnityEngine.Resources;
using TextAsset = UnityEngine.TextAsset;

namespace ExtensionMethods {
	//binary reader helper class
	public static class BinaryReaderExtensions {
		public static string ReadCString(this BinaryReader br) {
			// A single length byte caps strings at 255 characters, and a zero length returns null
			// rather than an empty string.
			int length = (int)br.ReadByte();
			if (length == 0) {
				return null;
			}
			
			char[] chars = br.ReadChars(length);
			return new string(chars);
		}
		
		public static BinaryReader BinaryReaderFromResource(string filename) {
			//actually CSV data
			TextAsset data = Resources.Load(filename) as TextAsset;
			Stream stream = new MemoryStream(data.bytes); 
			return new BinaryReader(stream);
		}
	}
}
