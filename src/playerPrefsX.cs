/*
 * Stores int and string arrays in PlayerPrefs, which holds only strings. Each public getter or
 * setter hands its type tag and a per-element read or write to getArray or setArray, which share
 * one layout. An array read back with the wrong getter, or under a key never set, comes back
 * empty.
 */
using System;
using System.IO;
using UnityEngine;

//Arrays kept in PlayerPrefs, each under its key as one string: its ArrayType, length and values packed in Base64
public class playerPrefsX
{
	public static int[] GetIntArray(string key)
	{
		return getArray(key, ArrayType.Int32, reader => reader.ReadInt32());
	}

	public static string[] GetStringArray(string key)
	{
		return getArray(key, ArrayType.String, reader => reader.ReadString());
	}

	public static void SetIntArray(string key, int[] values)
	{
		setArray(key, ArrayType.Int32, values, (writer, value) => writer.Write(value));
	}

	public static void SetStringArray(string key, string[] values)
	{
		setArray(key, ArrayType.String, values, (writer, value) => writer.Write(value));
	}

	static T[] getArray<T>(string key, ArrayType type, Func<BinaryReader, T> read)
	{
		byte[] packed = Convert.FromBase64String(PlayerPrefs.GetString(key));
		// The header is one type byte plus an Int32 length, 5 bytes in all, so an empty array
		// still reads back. For example, {3} packs to 9 bytes.
		if(packed.Length < 5 || packed[0] != (byte) type) return new T[0]; //missing, or kept as another type
		BinaryReader reader = new BinaryReader(new MemoryStream(packed, 1, packed.Length - 1));
		T[] values = new T[reader.ReadInt32()];
		for(int i = 0; i < values.Length; i++) values[i] = read(reader);
		return values;
	}

	static void setArray<T>(string key, ArrayType type, T[] values, Action<BinaryWriter, T> write)
	{
		MemoryStream packed = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(packed);
		writer.Write((byte) type);
		writer.Write(values.Length);
		foreach(T value in values) write(writer, value);
		PlayerPrefs.SetString(key, Convert.ToBase64String(packed.ToArray()));
	}
}
