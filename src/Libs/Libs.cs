/*
 * Declares abstractions for turning paths into Uris and measuring text width.
 */
using System;

namespace Libs
{
	public interface PathParser
	{
		Uri parseURL(string path);
	}

	public interface StringWidthProvider
	{
		int getStringWidth(string text, int size);
		int getStringWidth(string text, UnityEngine.Font font, int size);
	}
}
