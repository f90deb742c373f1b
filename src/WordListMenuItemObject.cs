/*
 * A menu item button that holds a word and a cover image; ToString prints the word together with
 * the button's position.
 */
using UnityEngine;

// 아이템의 정보
public class WordListMenuItemObject : JButtonObjectNW
{
		private string word;
		private string coverImage;

		public string getWord ()
		{
				return this.word;
		}
		
		public override string ToString ()
		{
				return GetType ().Name + "[ word=" + word + ", x=" + getX () + ", y=" + getY () + "]";
		}
}
