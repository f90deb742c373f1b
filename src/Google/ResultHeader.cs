/*
 * Holds a response's status code and message, which the constructor requires to be non-null, plus
 * optional item details. The details can be filled together through setAddInfo or one at a time
 * through the setters. isSucc reads the code, makeContent formats the counts as one display line,
 * and toString lists the fields.
 */
using Google;
using System;

namespace Google
{
	public class ResultHeader
	{
		private string code;

		private string message;

		private string title;

		private string series;

		/// <summary>
		/// Both counts start at 0 rather than null, and their setters take plain int. So neither
		/// ever becomes null, and both always appear in toString.
		/// </summary>
		private Nullable<int> partcnt = default(int);

		private Nullable<int> wordcnt = default(int);

		/// <summary>
		/// Unlike the counts, this starts as null and stays null until setAddInfo or setArlevel
		/// runs.
		/// </summary>
		private Nullable<float> arlevel;

		private string lexile;

		private string coursecode;

		private string mapurl;

		/// <summary>
		/// Throws ArgumentException when either argument is null, so no header exists without both
		/// values.
		/// </summary>
		public ResultHeader(string code, string message)
		{
			if (code == null)
			{
				throw new ArgumentException("code is null");
			}

			if (message == null)
			{
				throw new ArgumentException("message is null");
			}

			this.code = code;
			this.message = message;
		}

		public bool isSucc()
		{
			// Only "000" or "00" count as success, and surrounding spaces are ignored, so " 00 "
			// passes but "0" and "001" do not.
			return this.code != null && (this.code.Trim().Equals("000") || this.code.Trim().Equals("00"));
		}

		public string getCode()
		{
			return this.code;
		}

		public string getMessage()
		{
			return this.message;
		}

		public void setAddInfo(string title, string series, int partcnt, int wordcnt, float arlevel, string lexile, string coursecode, string mapurl)
		{
			this.title = title;
			this.series = series;
			this.partcnt = partcnt;
			this.wordcnt = wordcnt;
			this.arlevel = arlevel;
			this.lexile = lexile;
			this.coursecode = coursecode;
			this.mapurl = mapurl;
		}

		public string getTitle()
		{
			return this.title;
		}

		public void setTitle(string title)
		{
			this.title = title;
		}

		public string getSeries()
		{
			return this.series;
		}

		public void setSeries(string series)
		{
			this.series = series;
		}

		public Nullable<int> getPartcnt()
		{
			return this.partcnt;
		}

		public void setPartcnt(int partcnt)
		{
			this.partcnt = partcnt;
		}

		public Nullable<int> getWordcnt()
		{
			return this.wordcnt;
		}

		public void setWordcnt(int wordcnt)
		{
			this.wordcnt = wordcnt;
		}

		public Nullable<float> getArlevel()
		{
			return this.arlevel;
		}

		public void setArlevel(float arlevel)
		{
			this.arlevel = arlevel;
		}

		public string getLexile()
		{
			return this.lexile;
		}

		public void setLexile(string lexile)
		{
			this.lexile = lexile;
		}

		public string getCoursecode()
		{
			return this.coursecode;
		}

		public void setCoursecode(string coursecode)
		{
			this.coursecode = coursecode;
		}

		public string getMapurl()
		{
			return this.mapurl;
		}

		public void setMapurl(string mapurl)
		{
			this.mapurl = mapurl;
		}

		public string makeContent()
		{
			// With wordcnt 120 and partcnt 5, this gives "120 Words / 5 Days". A null count would
			// print as 0.
			return (wordcnt == null ? 0 : wordcnt) + " Words / " + (partcnt == null ? 0 : partcnt) + " Days";
		}

		/// <summary>
		/// Always adds code and message, then adds each other field only when it is non-null. All
		/// parts go into an AddedString built with ", ".
		/// </summary>
		public string toString()
		{
			AddedString addStr = new AddedString(", ");
			addStr.append("code=" + this.code);
			addStr.append("message=" + this.message);

			if (this.title != null)
				addStr.append("title=" + this.title);

			if (this.series != null)
				addStr.append("series=" + this.series);

			if (this.partcnt != null)
				addStr.append("partcnt=" + this.partcnt);

			if (this.wordcnt != null)
				addStr.append("wordcnt=" + this.wordcnt);

			if (this.arlevel != null)
				addStr.append("arlevel=" + this.arlevel);

			if (this.lexile != null)
				addStr.append("lexile=" + this.lexile);

			if (this.coursecode != null)
				addStr.append("coursecode=" + this.coursecode);

			if (this.mapurl != null)
				addStr.append("mapurl=" + this.mapurl);

			return addStr.toString();
		} // toString.

	} // class.

}
