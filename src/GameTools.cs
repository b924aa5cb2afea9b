/*
 * Editor-only log buffer: a lazily created singleton collects lines in one StringBuilder, and Log
 * appends a line, then prints the whole buffer to the Unity console and clears it. Outside the
 * editor Log and PrintLog print nothing, though AppendLog still grows the buffer.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GameTools
{
	private static GameTools _instance;

	private StringBuilder _stringBuilder;

	public GameTools()
	{
		_stringBuilder = new StringBuilder();
	}

	public static GameTools Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameTools();
			}
			return _instance;	
		}
	}

	public static void Log(object log)
	{
        if (Application.isEditor)
        {
		    Instance.AppendLog(string.Format("{0}", log));
		    Instance.PrintLog();   
        }
	}

	public void PrintLog()
	{
        if (Application.isEditor)
        {
		    Debug.Log(Out(true));    
        }
	}

	public string Out(bool reset = false)
	{
		var text = _stringBuilder.ToString();
		if (reset)
		{
			Reset();
		}
		return text;
	}

	public void AppendLog(string text, int depth = 0)
	{
		// Each depth level adds three spaces; depth 2 gives six.
		for (var index = 0; index < depth; ++index)
		{
			_stringBuilder.Append("   ");
		}
		_stringBuilder.Append(text);
		_stringBuilder.Append("\n");
	}

	public void Reset()
	{
		_stringBuilder.Remove(0, _stringBuilder.Length);
	}

}
