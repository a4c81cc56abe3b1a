/*
 * Defines a custom-serialized save record through ISerializable. The nested GameItems holds an ID,
 * a name and nine floats for position, rotation and scale, and writes each under a fixed key in
 * GetObjectData. Its serialization constructor reads the same keys back, so the two key lists must
 * stay identical. The outer SaveStructure writes no values of its own.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class SaveStructure : ISerializable
{
	[Serializable]
	public class GameItems : ISerializable
	{
		public string ID;

		public string Name;

		public float posx;

		public float posy;

		public float posz;

		public float rotx;

		public float roty;

		public float rotz;

		public float scax;

		public float scay;

		public float scaz;

		/// <summary>
		/// Every float starts at 0, including the three scale components, so a default-built item
		/// has zero scale rather than unit scale.
		/// </summary>
		public GameItems()
		{
			ID = string.Empty;
			Name = string.Empty;
			posx = 0f;
			posy = 0f;
			posz = 0f;
			rotx = 0f;
			roty = 0f;
			rotz = 0f;
			scax = 0f;
			scay = 0f;
			scaz = 0f;
		}

		/// <summary>
		/// Called by the formatter during deserialization. SerializationInfo.GetValue throws
		/// SerializationException when a key is absent, so data written without any one of these
		/// eleven keys cannot be read.
		/// </summary>
		public GameItems(SerializationInfo info, StreamingContext ctxt)
		{
			ID = (string)info.GetValue("ID", typeof(string));
			Name = (string)info.GetValue("Name", typeof(string));
			posx = (float)info.GetValue("posx", typeof(float));
			posy = (float)info.GetValue("posy", typeof(float));
			posz = (float)info.GetValue("posz", typeof(float));
			rotx = (float)info.GetValue("rotx", typeof(float));
			roty = (float)info.GetValue("roty", typeof(float));
			rotz = (float)info.GetValue("rotz", typeof(float));
			scax = (float)info.GetValue("scax", typeof(float));
			scay = (float)info.GetValue("scay", typeof(float));
			scaz = (float)info.GetValue("scaz", typeof(float));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			info.AddValue("ID", ID);
			info.AddValue("Name", Name);
			info.AddValue("posx", posx);
			info.AddValue("posy", posy);
			info.AddValue("posz", posz);
			info.AddValue("rotx", rotx);
			info.AddValue("roty", roty);
			info.AddValue("rotz", rotz);
			info.AddValue("scax", scax);
			info.AddValue("scay", scay);
			info.AddValue("scaz", scaz);
		}
	}

	public SaveStructure()
	{
	}

	/// <summary>
	/// Adds nothing to info, so a serialized SaveStructure carries no fields of its own.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
	}
}
