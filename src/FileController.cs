/*
 * Stores any BinaryFormatter-serializable object in PlayerPrefs under a string key by serializing
 * it to bytes and saving them as a Base64 string; Load reverses those steps and casts the result
 * to the requested type.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class FileController : MonoBehaviour 
{
	public static bool Save<T>(string prefKey, T serializableObject) 
	{
		MemoryStream memoryStream = new MemoryStream();
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		// Only the PlayerPrefs write below is inside the try, so a serialization failure here
		// throws to the caller instead of returning false.
		binaryFormatter.Serialize(memoryStream, serializableObject);
		string serializedObject = System.Convert.ToBase64String(memoryStream.ToArray());
		
		try 
		{
			PlayerPrefs.SetString(prefKey, serializedObject);
		}
		catch (PlayerPrefsException) 
		{
			return false;
		}
		return true;
	}
	
	public static T Load<T>(string prefKey) 
	{
		// A missing key gives default(T), which is null for reference types, instead of throwing.
		if (!PlayerPrefs.HasKey(prefKey))
		{
			return default(T);
		}
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		string serializedObject = PlayerPrefs.GetString(prefKey);
		MemoryStream memoryStream = new MemoryStream(System.Convert.FromBase64String(serializedObject));
		return (T)binaryFormatter.Deserialize(memoryStream);
	}
}
