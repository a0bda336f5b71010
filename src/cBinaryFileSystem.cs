/*
 * Keeps one file open at a time, opened by create for reading or writing and released by close.
 * Values pass through a reflection walk: int, uint, float, bool and string are written directly,
 * enums as 32-bit ints, arrays and lists as a count then their items, and other types field by
 * field. So only the same sequence of calls and types that wrote a file can read it back.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;

/// <summary>
/// A binary file of one layout per caller. An object is written as its public data fields in
/// declaration order, base class first; fields holding engine objects are skipped.
/// </summary>
public class cBinaryFileSystem
{
	FileStream m_Stream = null;
	BinaryReader m_Reader = null;
	BinaryWriter m_Writer = null;

	public bool create(string strFileName, bool bRead)
	{
		// Any stream left open by an earlier create is flushed and closed first.
		close();
		try
		{
			if (bRead)
			{
				if (File.Exists(strFileName) == false)
					return false;
				m_Stream = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
				m_Reader = new BinaryReader(m_Stream);
			}
			else
			{
				Directory.CreateDirectory(Path.GetDirectoryName(strFileName));
				m_Stream = new FileStream(strFileName, FileMode.Create, FileAccess.Write);
				m_Writer = new BinaryWriter(m_Stream);
			}
		}
		catch (Exception e)
		{
			UnityEngine.Debug.Log("cBinaryFileSystem : " + e.Message);
			close();
			return false;
		}
		return true;
	}

	public void close()
	{
		if (m_Writer != null) m_Writer.Flush();
		if (m_Stream != null) m_Stream.Close();
		m_Stream = null;
		m_Reader = null;
		m_Writer = null;
	}

	public void read(ref int val) { val = m_Reader.ReadInt32(); }
	public bool read() { return m_Reader.ReadBoolean(); }

	public void read<T>(ref T obj)
	{
		// obj's current value goes in, so an existing class instance or list is filled in place. A
		// null one is made with the parameterless constructor.
		obj = (T)readValue(typeof(T), obj);
	}

	public void read(object obj) { readFields(obj); }

	public void write(int val) { m_Writer.Write(val); }
	public void write(bool val) { m_Writer.Write(val); }
	public void write(object obj) { writeValue(obj.GetType(), obj); }

	static FieldInfo[] dataFields(Type type)
	{
		System.Collections.Generic.List<FieldInfo> fields = new System.Collections.Generic.List<FieldInfo>();
		if (type.BaseType != null && type.BaseType != typeof(object))
			fields.AddRange(dataFields(type.BaseType));

		FieldInfo[] own = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
		// GetFields has no guaranteed order. Sorting by metadata token gives a fixed one, so reads
		// line up with writes.
		Array.Sort(own, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
		foreach (FieldInfo f in own)
		{
			if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) == false)
				fields.Add(f);
		}
		return fields.ToArray();
	}

	void readFields(object obj)
	{
		foreach (FieldInfo f in dataFields(obj.GetType()))
			f.SetValue(obj, readValue(f.FieldType, f.GetValue(obj)));
	}

	object readValue(Type type, object existing)
	{
		if (type == typeof(int)) return m_Reader.ReadInt32();
		if (type == typeof(uint)) return m_Reader.ReadUInt32();
		if (type == typeof(float)) return m_Reader.ReadSingle();
		if (type == typeof(bool)) return m_Reader.ReadBoolean();
		if (type == typeof(string)) return m_Reader.ReadString();
		// Enums are read as Int32 whatever their underlying type, matching writeValue's
		// Convert.ToInt32.
		if (type.IsEnum) return Enum.ToObject(type, m_Reader.ReadInt32());
		if (typeof(IList).IsAssignableFrom(type))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			int count = m_Reader.ReadInt32();
			// An array is rebuilt at the stored count; an existing list is emptied and refilled.
			IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)(existing ?? Activator.CreateInstance(type));
			if (!type.IsArray) list.Clear();
			for (int i = 0; i < count; i++)
			{
				object item = readValue(element, null);
				if (type.IsArray) list[i] = item; else list.Add(item);
			}
			return list;
		}
		object target = existing ?? Activator.CreateInstance(type);
		readFields(target);
		return target;
	}

	void writeValue(Type type, object val)
	{
		if (type == typeof(int)) m_Writer.Write((int)val);
		else if (type == typeof(uint)) m_Writer.Write((uint)val);
		else if (type == typeof(float)) m_Writer.Write((float)val);
		else if (type == typeof(bool)) m_Writer.Write((bool)val);
		else if (type == typeof(string)) m_Writer.Write((string)val ?? string.Empty);
		else if (type.IsEnum) m_Writer.Write(Convert.ToInt32(val));
		else if (typeof(IList).IsAssignableFrom(type))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			IList list = (IList)val;
			// A null list is written as count 0 and reads back as an empty array or list, never
			// null.
			m_Writer.Write(list == null ? 0 : list.Count);
			if (list != null)
				foreach (object item in list) writeValue(element, item);
		}
		else
		{
			// A null object is written as a fresh default instance's fields, so reading it back
			// creates an instance instead of null.
			object target = val ?? Activator.CreateInstance(type);
			foreach (FieldInfo f in dataFields(type))
				writeValue(f.FieldType, f.GetValue(target));
		}
	}
}
