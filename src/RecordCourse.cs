/*
 * Holds one row of the course table, together with the table name, column names and CREATE TABLE
 * statement that the database helper builds its SQL from.
 */
using UnityEngine;

public class RecordCourse
{
		public int idx;
		public MenuType menuType;
		public int key;
		public string title;
		public string image;

		public const string COL_IDX 	  = "idx";
		public const string COL_MENUTYPE  = "menutype";
		public const string COL_KEY 	  = "key";
		public const string COL_TITLE 	  = "title";
		public const string COL_IMAGE 	  = "image";

		public const string TABLE_NAME = "course";
		/// <summary>
		/// cursor2Record reads columns by position in this order, so adding or moving a column
		/// changes those ordinals.
		/// </summary>
		public const string CREATE_SQL = "create table IF NOT EXISTS " + RecordCourse.TABLE_NAME + "(" + RecordCourse.COL_IDX + " integer primary key autoincrement, " + RecordCourse.COL_MENUTYPE + " text not null , " + RecordCourse.COL_KEY + " integer not null , " + RecordCourse.COL_TITLE + " text, " + RecordCourse.COL_IMAGE + " text);";

		public const int UIN_MENUTYPE = 0;
		public const int UIN_KEY = 1;
		public const int UIN_TITLE = 2;
		public const int UIN_IMAGE = 3;

		public RecordCourse ()
		{
				
		}
		
		/// <summary>
		/// For records not yet stored: idx stays 0 and is not inserted, because the database
		/// assigns the real idx by autoincrement.
		/// </summary>
		public RecordCourse (MenuType menuType, int key, string title, string image)
		{
				this.idx = 0;
				this.menuType = menuType;
				this.key = key;
				this.title = title;
				this.image = image;
		}

		public RecordCourse(int idx, MenuType menuType, int key, string title, string image)
		{
				this.idx = idx;
				this.menuType = menuType;
				this.key = key;
				this.title = title;
				this.image = image;
		}
}
