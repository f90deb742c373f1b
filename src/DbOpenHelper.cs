/*
 * Stores course records in a local SQLite file and keeps a few app flags in PlayerPrefs. open()
 * sets up the connection and creates the course table if it is missing. After that, most record
 * methods open a new connection into the shared static mDB, run one command and close it, so no
 * connection stays open between calls. getRecord instead reopens whatever connection mDB already
 * holds. initData() seeds the table with DEFAULT_BOOK once, guarded by a PlayerPrefs flag, and the
 * SQL text comes from makeSelectQuery and makeInsertQuery using RecordCourse's table and column
 * names.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine;

public class DbOpenHelper
{
		/// <summary>
		/// Mono SQLite connection string pointing at a file under Unity's persistentDataPath, so
		/// the database sits with the app's writable data.
		/// </summary>
		private readonly string DATABASE_NAME = "URI=file:" + Application.persistentDataPath + "/courses.db";
		private const int DATABASE_VERSION = 1;

		/// <summary>
		/// Static and shared by every instance: each method assigns or reopens it, and getRecord
		/// reuses whichever connection was assigned last.
		/// </summary>
		public static IDbConnection mDB;
		private DatabaseHelper mDBHelper;

		private static List<RecordCourse> DEFAULT_BOOK_free = new List<RecordCourse> () {
				// [어린이 동화책]
				new RecordCourse(MenuType.WORDGROUP, 2031293, "The Witches"        , "/CONTENTS/image_resized/400162x/400162836_190_x__B2.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2031363, "Her Big Fat Mouth"  , "/CONTENTS/image_resized/400163x/400163586_190_x__B2.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2031340, "The Goblet Of Fire" , "/CONTENTS/image_resized/400162x/400162331_190_x__B2.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2027191, "A Monster Mistake"     , "/CONTENTS/image_resized/400159x/400159537_190_x__B2.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2025671, "Dinosaurs Before Dark"       , "/CONTENTS/image_resized/400160x/400160206_190_x__B2.jpg"),
	  	};
			/// <summary>
			/// Seed list that initData inserts in list order; since getAllRecords sorts by idx
			/// descending, the last entry here is listed first.
			/// </summary>
			public static List<RecordCourse> DEFAULT_BOOK = new List<RecordCourse> () {
				// [정독]
				new RecordCourse(MenuType.WORDGROUP, 2043673, "The Giving Tree"                                      , "/CONTENTS/image_resized/400174x/400174103_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2042319, "My Dad"                                               , "/CONTENTS/image_resized/400172x/400172719_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2041150, "Happy Birthday, Moon"                                 , "/CONTENTS/image_resized/400171x/400171528_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2040224, "Brown Bear, Brown Bear, What Do You See?"             , "/CONTENTS/image_resized/400170x/400170581_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2044355, "(정독)There Was An Old Lady Who Swallowed A Bat"      , "/CONTENTS/image_resized/400174x/400174805_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2043824, "(정독)The Lion And The Mouse"                          , "/CONTENTS/image_resized/400174x/400174256_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2043332, "(정독)The Berenstain Bears And The Messy Room"        , "/CONTENTS/image_resized/400173x/400173758_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2042369, "(정독)Nate The Great And The Crunchy Christmas"        , "/CONTENTS/image_resized/400172x/400172770_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2042027, "(정독)Mercy Watson Fights Crime"                      , "/CONTENTS/image_resized/400172x/400172422_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2040932, "(정독)Fly Guy Vs. The Flyswatter"                     , "/CONTENTS/image_resized/400171x/400171302_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2040889, "(정독)Five Little Monkeys Jumping On The Bed"         , "/CONTENTS/image_resized/400171x/400171259_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2040532, "(정독)D.W. Thinks Big"                                , "/CONTENTS/image_resized/400170x/400170896_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2040494, "(정독)Curious George Feeds The Animals"               , "/CONTENTS/image_resized/400170x/400170858_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2040156, "(정독)Biscuit Goes To School"                         , "/CONTENTS/image_resized/400170x/400170511_190_x__B2_youtube.jpg"),
				new RecordCourse(MenuType.WORDGROUP, 2039922, "(정독)Arthur Babysits"                                , "/CONTENTS/image_resized/400170x/400170272_190_x__B2_youtube.jpg"),
		};

		public const string PREF_CONFIG = "config.db";
		/// <summary>
		/// PlayerPrefs keys for the launch counter and the one-time seeding flag.
		/// </summary>
		public const string KEY_LAUNCH_NUM = "launchNum";
		public const string KEY_INIT_DATA_DONE = "initData";

		/// <summary>
		/// Must run before getRecord, and so before insertRecord, because getRecord reopens mDB
		/// rather than creating a connection. Building DatabaseHelper runs CREATE TABLE IF NOT
		/// EXISTS, so calling this again leaves existing rows alone; the connection is closed
		/// before returning this for chaining.
		/// </summary>
		public DbOpenHelper open ()
		{
				Debug.Log (DATABASE_NAME);
				mDB = new SqliteConnection (DATABASE_NAME);
				mDB.Open ();
		
				mDBHelper = new DatabaseHelper (mDB.CreateCommand ());
		
				// db닫기
				mDB.Close ();
		
				return this;
		}

		/// <summary>
		/// Seeds only when the PlayerPrefs flag is not 1. The flag is set after the loop, so if an
		/// insert throws, the next call seeds again; because insertRecord replaces rows by key, a
		/// repeat does not duplicate books.
		/// </summary>
		public void initData ()
		{
				// DB 초기화를 했는가 체크
				if (!isInitDataDone ()) {
						Debug.Log ("Leedovoca setInitDataDone");

						// 기본 북 리스트 생성
						foreach (RecordCourse c in DEFAULT_BOOK) {
								insertRecord (c);
						}

						// 초기화 Done
						setInitDataDone ();
				} else {
						Debug.Log ("Already setInitDataDone");
				}
		}
		
		public void close ()
		{
				
		}

		public long insertRecord (RecordCourse c)
		{
				return insertRecord (c.menuType, c.key, c.title, c.image);
		}
		
		public long insertRecord (MenuType menuType, int key, string title, string image)
		{
				if (getRecord (key) != null) {
						Debug.Log ("Existed Record deleting...");
						deleteRecord (key);
				}

				Debug.Log ("New Record inserting...");

				// getRecord and deleteRecord close their own connection, so a fresh one is opened
				// here for the insert.
				mDB = new SqliteConnection (DATABASE_NAME);
				mDB.Open ();

				IDbCommand dbcmd = mDB.CreateCommand ();

				// makeInsertQuery adds its parameters to this same command, so it must receive
				// dbcmd rather than a new command.
				dbcmd.CommandText = makeInsertQuery (dbcmd, RecordCourse.TABLE_NAME,
			                                    new string[] {RecordCourse.COL_MENUTYPE, RecordCourse.COL_KEY, RecordCourse.COL_TITLE, RecordCourse.COL_IMAGE},
			                                    new object[] {(menuType == null ? "" : menuType.getValue()), key, (title == null ? "" : title), (image == null ? "" : image)});

				
				IDataReader reader = dbcmd.ExecuteReader ();
				reader.Close ();
				dbcmd.Dispose ();
				
				// db닫기
				mDB.Close ();
				
				return 0;
		}

		/// <summary>
		/// Sets menutype, title and image on rows matching key, with the values bound as parameters
		/// and the integer key written into the SQL text. The result only tells whether
		/// ExecuteReader returned a reader, not how many rows changed.
		/// </summary>
		public bool updateRecord (int key, MenuType menuType, string title, string image)
		{
				mDB = new SqliteConnection (DATABASE_NAME);
				mDB.Open ();
				
				IDbCommand dbcmd = mDB.CreateCommand ();
				dbcmd.CommandText = string.Format("UPDATE {0} SET {1}={2}, {3}={4}, {5}={6} WHERE {7}={8}",
				                                  RecordCourse.TABLE_NAME,
				                                  RecordCourse.COL_MENUTYPE, "@menutype",
				                                  RecordCourse.COL_TITLE, "@title",
				                                  RecordCourse.COL_IMAGE, "@image",
				                                  RecordCourse.COL_KEY, key);
				addParameter (dbcmd, "@menutype", menuType.getValue());
				addParameter (dbcmd, "@title", title);
				addParameter (dbcmd, "@image", image);

				IDataReader reader = dbcmd.ExecuteReader ();

				bool returnValue;
				if (reader != null) {
						returnValue = true;
				} else {
						returnValue = false;
				}
				reader.Close ();
				dbcmd.Dispose ();
				
				// db닫기
				mDB.Close ();
				
				return returnValue;
		}
		
		/// <summary>
		/// Removes every row with this key; like updateRecord's, the result reflects only that a
		/// reader came back.
		/// </summary>
		public bool deleteRecord (int key)
		{
				mDB = new SqliteConnection (DATABASE_NAME);
				mDB.Open ();
		
				IDbCommand dbcmd = mDB.CreateCommand ();
				dbcmd.CommandText = "DELETE FROM " + RecordCourse.TABLE_NAME + " WHERE " + RecordCourse.COL_KEY + "=" + key;

				IDataReader reader = dbcmd.ExecuteReader ();

				bool returnValue;
				if (reader != null) {
						returnValue = true;
				} else {
						returnValue = false;
				}
				reader.Close ();
				dbcmd.Dispose ();
				
				// db닫기
				mDB.Close ();

				return returnValue;
		}

		/// <summary>
		/// Returns all rows newest first, since idx is autoincremented: rows inserted with idx 1,
		/// 2, 3 come back as 3, 2, 1. An empty table gives an empty list.
		/// </summary>
		public List<RecordCourse> getAllRecords ()
		{
				mDB = new SqliteConnection (DATABASE_NAME);
				mDB.Open ();

				IDbCommand dbcmd = mDB.CreateCommand ();

				dbcmd.CommandText = makeSelectQuery(RecordCourse.TABLE_NAME,
					                               null,
					                               null,
					                               new KeyValuePair<string, ORDER_BY>[] { new KeyValuePair<string, ORDER_BY>(RecordCourse.COL_IDX, ORDER_BY.DESC) });
				IDataReader reader = dbcmd.ExecuteReader ();

				List<RecordCourse> data = new List<RecordCourse> ();

				while (reader.Read()) {
					RecordCourse c = cursor2Record (reader);
					data.Add (c);
				}

				reader.Close ();
				dbcmd.Dispose ();
				
				// db닫기
				mDB.Close ();

				return data;
		}

		/// <summary>
		/// Reads by column position, relying on SELECT * returning the columns in CREATE_SQL order:
		/// idx, menutype, key, title, image. The stored menutype text is turned back into a
		/// MenuType through MenuType.get.
		/// </summary>
		private RecordCourse cursor2Record(IDataReader mCursor)
		{
			return new RecordCourse (
					mCursor.GetInt32 (0),
					MenuType.get (mCursor.GetString (1)),
					mCursor.GetInt32 (2),
					mCursor.GetString (3),
					mCursor.GetString (4)
			);
		}

		/// <summary>
		/// Uses the connection already in mDB instead of creating one, so mDB must have been
		/// assigned by open() or another method. Only the first matching row is returned, and with
		/// no match the result is null.
		/// </summary>
		public RecordCourse getRecord (int key)
		{
				mDB.Open ();

				IDbCommand dbcmd = mDB.CreateCommand ();

				dbcmd.CommandText = makeSelectQuery(RecordCourse.TABLE_NAME,
						                           null,
						                           new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(RecordCourse.COL_KEY, key) },
						                           null);

				IDataReader reader = dbcmd.ExecuteReader ();

				RecordCourse c;
				if (reader != null && reader.Read()) {
						c = cursor2Record(reader);
				} else {
						c = null;
				}
				
				reader.Close ();
				dbcmd.Dispose ();
				
				// db닫기
				mDB.Close ();

				return c;
		}

		/// <summary>
		/// Its constructor runs onCreate immediately, so creating one is what creates the table.
		/// </summary>
		private class DatabaseHelper
		{
				public DatabaseHelper (IDbCommand dbcmd)
				{
						onCreate (dbcmd);
				}
				
				public void onCreate (IDbCommand dbcmd)
				{
						// The logged text is built the same way as RecordCourse.CREATE_SQL, which
						// is the statement that actually runs.
						Debug.Log ("create table IF NOT EXISTS " + RecordCourse.TABLE_NAME + "(" + RecordCourse.COL_IDX + " integer primary key autoincrement, " + RecordCourse.COL_MENUTYPE + " text not null , " + RecordCourse.COL_KEY + " integer not null , " + RecordCourse.COL_TITLE + " text, " + RecordCourse.COL_IMAGE + " text);");
						dbcmd.CommandText = RecordCourse.CREATE_SQL;
						IDataReader reader = dbcmd.ExecuteReader ();
						reader.Close ();
						// Disposing here means the command passed in from open() cannot be reused
						// afterwards.
						dbcmd.Dispose ();
				}
		}

		/// <summary>
		/// Counts launches with 1 as the starting value, so the first call stores 2 and each later
		/// call adds one.
		/// </summary>
		public static void countLaunch()
		{
				PlayerPrefs.SetInt (KEY_LAUNCH_NUM, PlayerPrefs.GetInt (KEY_LAUNCH_NUM, 1) + 1);
		}

		public static bool isInitDataDone()
		{
				// Only a stored 1 counts as done; a missing key defaults to 0.
				bool flag = 1 == PlayerPrefs.GetInt (KEY_INIT_DATA_DONE, 0);
				Log.d ("main", "initData=" + flag);

				return flag;
		}

		public static void setInitDataDone()
		{
				PlayerPrefs.SetInt (KEY_INIT_DATA_DONE, 1);
		}

		/// <summary>
		/// Builds a SELECT from its parts. Null or empty columns select *. Where pairs are joined
		/// with AND as key=value using the value's ToString, and order pairs as a column name plus
		/// ASC or DESC. For example, getRecord(2043673) yields SELECT * FROM course WHERE
		/// key=2043673, and getAllRecords yields SELECT * FROM course ORDER BY idx DESC.
		/// </summary>
		private string makeSelectQuery(string tableName, string[] getColumn, KeyValuePair<string, object>[] whereKV, KeyValuePair<string, ORDER_BY>[] orderKV)
		{
				string query = "SELECT ";
				if (getColumn != null && getColumn.Length > 0) {
						query += string.Join (",", getColumn);
				}
				else {
						query += "*";
				}

				query += " FROM " + tableName;

				if (whereKV != null && whereKV.Length > 0) {
						Func<KeyValuePair<string,object>, string> conv = kv 
							=> kv.Key + "=" + kv.Value.ToString();

						query += " WHERE " + string.Join (" AND ", Array.ConvertAll (whereKV, new Converter<KeyValuePair<string, object>, string> (conv)));
				}

				if (orderKV != null && orderKV.Length > 0) {
						Func<KeyValuePair<string,ORDER_BY>, string> conv = kv 
							=> kv.Key + " " + kv.Value.ToString();

						query += " ORDER BY " + string.Join (", ", Array.ConvertAll (orderKV, new Converter<KeyValuePair<string, ORDER_BY>, string> (conv)));
				}

				return query;
		}

		private string makeInsertQuery(IDbCommand dbcmd, string tableName, string[] columns, object[] values)
		{
				string[] names = new string[values.Length];
				for (int i = 0; i < values.Length; i++)
				{
						names[i] = "@p" + i;
						addParameter (dbcmd, names[i], values[i]);
				}
				
				return "INSERT INTO " + tableName + " (" + string.Join (", ", columns) + ") VALUES (" + string.Join (", ", names) + ")";
		}

		/// <summary>
		/// Null becomes DBNull.Value so the column receives SQL NULL.
		/// </summary>
		private void addParameter(IDbCommand dbcmd, string name, object value)
		{
				IDbDataParameter param = dbcmd.CreateParameter ();
				param.ParameterName = name;
				param.Value = value ?? DBNull.Value;
				dbcmd.Parameters.Add (param);
		}

		/// <summary>
		/// The enum names are written directly into ORDER BY, so they must stay valid SQL keywords.
		/// </summary>
		private enum ORDER_BY {ASC, DESC}
}
