/*
 * Wraps a Unity TextAsset's bytes in a BinaryReader, loaded by Resources path or given directly;
 * callers read through File and release it with Close.
 */
using System;

using System.IO;

using UnityEngine;

public class CFile
{
	private BinaryReader m_Fp;
	
	public CFile(string str)
	{
		TextAsset textAsset = Resources.Load<TextAsset>(str);
		// A missing asset leaves File null.
		if(textAsset == null) return;
		
		Stream stream = new MemoryStream(textAsset.bytes);
		m_Fp = new BinaryReader(stream);
	}
	
	public CFile(UnityEngine.Object obj)
	{
		TextAsset textAsset = (TextAsset)obj;
		
		Stream stream = new MemoryStream(textAsset.bytes);
		m_Fp = new BinaryReader(stream);
	}

	public BinaryReader File
	{
		get { return m_Fp; }
	}

	public void Close()
	{
		if(m_Fp != null)
		{
			m_Fp.Close();
		}
	}
}
