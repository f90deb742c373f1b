/*
 * Parses a sentence in which carets mark emphasised spans into a linked list of StrongPart
 * segments. It can then tidy the spacing around those spans and write the sentence back out.
 * Segments alternate starting with plain text, so "a ^b^ c" becomes "a ", "b" and " c", with only
 * the middle one emphasised.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Libs
{
	
	class StrongPartList
	{
		public List<StrongPart> getList()
		{
			return list;
		}
		private List<StrongPart> list = new List<StrongPart>();
		public const String STRONG_KEY = "^";
		/// <summary>
		/// Tail of the chain; add links each new part after it.
		/// </summary>
		private StrongPart last;
		private const String START_STRONG = "[";
		private const String END_STRONG = "]";
		const long serialVersionUID = 1L;
		public StrongPartList(String src)
		{
			if (src != null)
			{
				// nextToken strips the caret from each piece, and a trailing caret still yields a
				// final empty piece, which keeps the plain and emphasised flags in step.
				StringTokenizer2 tokens = new StringTokenizer2(src, STRONG_KEY);
				bool isInStrong = false;
				while (tokens.hasMoreTokens())
				{
					String token = tokens.nextToken();
					add(token, isInStrong);
					isInStrong = !isInStrong;
				}
			}
		}
		
		public static StrongPartList makeInstance(String src)
		{
			StrongPartList sl = new StrongPartList(src);
			return sl;
		}
		
		public void add(String str, bool isInStrong)
		{
			add(new StrongPart(str, isInStrong));
		}
		
		public bool add(StrongPart part)
		{
			if (last != null)
			{
				last.setAfter(part);
				part.setBefore(last);
			}
			last = part;
			list.Add(part);
			return true;
		}
		
		/// <summary>
		/// Moves one leading or trailing space out of each emphasised part into the nearest plain
		/// part on that side. The space is added there only if that part has none already, so plain
		/// "a", emphasised " b ", plain "c" become "a ", "b", " c". Without a plain neighbour the
		/// space stays.
		/// </summary>
		public StrongPartList optimizeStrong()
		{
			for (var it = list.GetEnumerator(); it.MoveNext();)
			{
				StrongPart cur = it.Current;
				if (cur.IsInStrong())
				{
					StrongPart before = cur.getBeforeNotString();
					if (before != null && cur.getString().StartsWith(" "))
					{
						if (!before.endsWith(" "))
						{
							before.addString(" ", false);
						}
						cur.trimString(1); 
					}
					StrongPart after = cur.getAfterNotString();
					if (after != null && cur.getString().EndsWith(" "))
					{
						if (!after.startsWith(" "))
						{
							after.addString(" ", true);
						}
						cur.trimString(-1);
					}
				}
			}
			return this;
		}
		
		/// <summary>
		/// Skips empty parts and trims the joined result. showStrong also wraps emphasised text in
		/// square brackets inside the carets.
		/// </summary>
		public String toSentence(bool showStrong)
		{
			StringBuilder sb = new StringBuilder();
			for (var it = list.GetEnumerator(); it.MoveNext();)
			{
				StrongPart cur = it.Current;
				if (cur.isValid())
				{
					if (cur.IsInStrong())
					{
						if (showStrong)
						{
							sb.Append(STRONG_KEY).Append(START_STRONG).Append(cur.getString()).Append(END_STRONG).Append(STRONG_KEY);
						}
						else
						{
							sb.Append(STRONG_KEY).Append(cur.getString()).Append(STRONG_KEY);
						}
					}
					else
					{
						sb.Append(cur.getString());
					}
				}
			}
			return sb.ToString().Trim();
		}
		
		public String toString()
		{
			return toSentence(false);
		}
	}
}
