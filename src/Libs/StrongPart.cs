/*
 * Holds one segment of a sentence in a doubly linked chain, flagged as inside or outside an
 * emphasised span. The owning list sets the neighbour links. The search methods walk those links
 * to find the nearest segment with text or the nearest plain segment, and the mutators edit the
 * text in place while treating a null string as absent.
 */
using System;
namespace Libs
{
	
	class StrongPart
	{
		private String str;
		private bool isInStrong;
		private StrongPart before;
		private StrongPart after;
		public StrongPart(String str, bool isInStrong)
		{
			this.str = str;
			this.isInStrong = isInStrong;
		}
		
		public bool IsInStrong()
		{
			return isInStrong;
		}
		
		public String getString()
		{
			return str;
		}
		
		public void  setString(String str)
		{
			this.str = str;
		}
		
		public StrongPart getBefore()
		{
			return before;
		}
		
		public void  setBefore(StrongPart before)
		{
			this.before = before;
		}
		
		public StrongPart getAfter()
		{
			return after;
		}
		
		public void  setAfter(StrongPart after)
		{
			this.after = after;
		}
		
		/// <summary>
		/// Adds text at the front or back; if either side is null the other is kept as it is, so
		/// null never turns into text.
		/// </summary>
		public String addString(String add, bool isFront)
		{
			if (isFront)
			{
				str = str == null?add:(add == null?str:add + str);
			}
			else
			{
				str = str == null?add:(add == null?str:str + add);
			}
			return str;
		}
		
		public bool startsWith(String prefix)
		{
			return str != null && str.StartsWith(prefix);
		}
		
		public bool endsWith(String suffix)
		{
			return str != null && str.EndsWith(suffix);
		}
		
		/// <summary>
		/// Walks back past segments whose text is null or empty and returns the first that has
		/// text, or null at the start of the chain.
		/// </summary>
		public StrongPart getBeforeValid()
		{
			for (StrongPart strongPart = before; strongPart != null; strongPart = strongPart.before)
			{
				if (strongPart.isValid())
				{
					return strongPart;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns the nearest earlier segment outside emphasis, skipping over emphasised ones.
		/// </summary>
		public StrongPart getBeforeNotString()
		{
			for (StrongPart strongPart = before; strongPart != null; strongPart = strongPart.before)
			{
				if (!strongPart.IsInStrong())
				{
					return strongPart;
				}
			}
			return null;
		}
		
		public StrongPart getAfterValid()
		{
			for (StrongPart strongPart = after; strongPart != null; strongPart = strongPart.after)
			{
				if (strongPart.isValid())
				{
					return strongPart;
				}
			}
			return null;
		}
		
		public StrongPart getAfterNotString()
		{
			for (StrongPart strongPart = after; strongPart != null; strongPart = strongPart.after)
			{
				if (!strongPart.IsInStrong())
				{
					return strongPart;
				}
			}
			return null;
		}
		
		public bool isValid()
		{
			return str != null && !str.Equals("");
		}
		
		/// <summary>
		/// Positive sizes cut from the front and negative sizes from the end, clamped to the
		/// length. "abc" with 1 gives "bc", with -5 gives "", and 0 leaves it unchanged.
		/// </summary>
		public String trimString(int trimsize)
		{
			if (str != null)
			{
				int len = Math.Min(Math.Abs(trimsize), str.Length);
				if (trimsize > 0)
				{
					str = str.Substring(len);
				}
				else if (trimsize < 0)
				{
					str = str.Substring(0, str.Length - len);
				}
			}
			return str;
		}
		
		public String toString()
		{
			// Null or empty text prints as nothing; emphasised text is wrapped in carets.
			return str == null || String.IsNullOrEmpty(str) ? "" : (isInStrong ? "^" + str + "^" : str);
		}
	}
}
