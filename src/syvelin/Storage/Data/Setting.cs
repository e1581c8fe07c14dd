/*
 * Stores logins, their colours and textures, resolve data and the last known database MD5 per
 * server in a SQLite file at pathDb, which must be set before any call. Create makes the four
 * tables if missing and should run first. Every public method opens its own connection, runs one
 * parameterised statement through execute or query, and closes it again, so nothing stays open
 * between calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace syvelin.Storage.Data
{
	public static class Setting
	{
		public class Login
		{
			public string	NAME;
			public string	HOST;
			public string	USER;
			public string	PASSWORD;
			public int		FAVORITE;
		}

		public class LoginResources
		{
			public string	NAME;
			public string	COLOR;
			public string	COLORNAME;
			public byte[]	TEXTURE;
		}

		public class LoginResolve
		{
			public string	NAME;
			public string	DATA;
		}

		public class LocalDbMb5
		{
			public string	SERVER;
			public string	MD5;
		}

		public static string pathDb;

		public static void Create()
		{
			// IF NOT EXISTS makes repeated calls harmless; existing tables are left unchanged.
			execute("CREATE TABLE IF NOT EXISTS LOGIN (NAME TEXT PRIMARY KEY, HOST TEXT, USER TEXT, PASSWORD TEXT, FAVORITE INTEGER NOT NULL DEFAULT 0);" +
					"CREATE TABLE IF NOT EXISTS LOGIN_RESOURCES (NAME TEXT PRIMARY KEY, COLOR TEXT, COLORNAME TEXT, TEXTURE BLOB);" +
					"CREATE TABLE IF NOT EXISTS LOGIN_RESOLVE (NAME TEXT PRIMARY KEY, DATA TEXT);" +
					"CREATE TABLE IF NOT EXISTS LOCAL_DB_MD5 (SERVER TEXT PRIMARY KEY, MD5 TEXT);");
		}

		public static void SaveLogin(Login login, bool bOnlyUpdate)
		{
			// With bOnlyUpdate an unknown NAME changes nothing; otherwise the row keyed by NAME is
			// inserted or wholly replaced.
			string _sql = bOnlyUpdate
				? "UPDATE LOGIN SET HOST=$host, USER=$user, PASSWORD=$password, FAVORITE=$favorite WHERE NAME=$name"
				: "INSERT OR REPLACE INTO LOGIN (NAME, HOST, USER, PASSWORD, FAVORITE) VALUES ($name, $host, $user, $password, $favorite)";
			execute(_sql, "$name", login.NAME, "$host", login.HOST, "$user", login.USER, "$password", login.PASSWORD, "$favorite", login.FAVORITE);
		}

		public static void SetFavoriteLogin(string name, bool isFavorite)
		{
			// Stored as 1 or 0.
			execute("UPDATE LOGIN SET FAVORITE=$favorite WHERE NAME=$name", "$favorite", isFavorite ? 1 : 0, "$name", name);
		}

		public static void DeleteLogin(string name)
		{
			execute("DELETE FROM LOGIN WHERE NAME=$name", "$name", name);
		}

		public static List<Login> LoadAllLogins()
		{
			// FAVORITE is read as an integer, which the NOT NULL DEFAULT 0 column always supplies;
			// null text columns come back as null.
			return query("SELECT NAME, HOST, USER, PASSWORD, FAVORITE FROM LOGIN", (r) => new Login {
				NAME = text(r, 0), HOST = text(r, 1), USER = text(r, 2), PASSWORD = text(r, 3), FAVORITE = r.GetInt32(4) });
		}

		public static void SaveLoginResources(LoginResources resources)
		{
			execute("INSERT OR REPLACE INTO LOGIN_RESOURCES (NAME, COLOR, COLORNAME, TEXTURE) VALUES ($name, $color, $colorName, $texture)",
					"$name", resources.NAME, "$color", resources.COLOR, "$colorName", resources.COLORNAME, "$texture", resources.TEXTURE);
		}

		public static void DeleteLoginResources(string name)
		{
			execute("DELETE FROM LOGIN_RESOURCES WHERE NAME=$name", "$name", name);
		}

		public static List<LoginResources> LoadAllLoginsResources()
		{
			// A NULL texture comes back as null rather than an empty array.
			return query("SELECT NAME, COLOR, COLORNAME, TEXTURE FROM LOGIN_RESOURCES", (r) => new LoginResources {
				NAME = text(r, 0), COLOR = text(r, 1), COLORNAME = text(r, 2), TEXTURE = r.IsDBNull(3) ? null : (byte[])r.GetValue(3) });
		}

		public static void SaveLoginResolve(LoginResolve resolve)
		{
			execute("INSERT OR REPLACE INTO LOGIN_RESOLVE (NAME, DATA) VALUES ($name, $data)", "$name", resolve.NAME, "$data", resolve.DATA);
		}

		public static LoginResolve LoadLoginResolve(string name)
		{
			List<LoginResolve> _rows = query("SELECT NAME, DATA FROM LOGIN_RESOLVE WHERE NAME=$name", (r) => new LoginResolve { NAME = text(r, 0), DATA = text(r, 1) }, "$name", name);
			// NAME is the primary key, so there is at most one row; the result is null when there
			// is none.
			return _rows.Count > 0 ? _rows[0] : null;
		}

		public static void DeleteLoginResolve(string name)
		{
			execute("DELETE FROM LOGIN_RESOLVE WHERE NAME=$name", "$name", name);
		}

		public static void SaveLocalDbMd5(LocalDbMb5 localMd5)
		{
			execute("INSERT OR REPLACE INTO LOCAL_DB_MD5 (SERVER, MD5) VALUES ($server, $md5)", "$server", localMd5.SERVER, "$md5", localMd5.MD5);
		}

		public static LocalDbMb5 LoadLocalDbMd5(string server)
		{
			List<LocalDbMb5> _rows = query("SELECT SERVER, MD5 FROM LOCAL_DB_MD5 WHERE SERVER=$server", (r) => new LocalDbMb5 { SERVER = text(r, 0), MD5 = text(r, 1) }, "$server", server);
			return _rows.Count > 0 ? _rows[0] : null;
		}

		private static SqliteConnection open()
		{
			// Throws a syvelinException when pathDb is null or empty.
			if(string.IsNullOrEmpty(pathDb)) throw new syvelinException(EError.Failed, "Setting.pathDb is not set");
			// Pooling is off, so disposing the connection releases the file.
			SqliteConnection _connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = pathDb, Pooling = false }.ToString());
			_connection.Open();
			return _connection;
		}

		private static SqliteCommand command(SqliteConnection connection, string sql, object[] parameters)
		{
			SqliteCommand _command = connection.CreateCommand();
			_command.CommandText = sql;
			// parameters is a flat list of name and value pairs. For example, ("$name", "a",
			// "$host", null) binds $name to 'a' and $host to NULL. A trailing unpaired item is
			// skipped by the i + 1 bound.
			for(int i = 0; i + 1 < parameters.Length; i += 2)
			{
				_command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
			}
			return _command;
		}

		private static void execute(string sql, params object[] parameters)
		{
			using(SqliteConnection _connection = open())
			using(SqliteCommand _command = command(_connection, sql, parameters))
			{
				_command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Reads every row into a list before the reader and connection are disposed; no rows give
		/// an empty list, not null.
		/// </summary>
		private static List<R> query<R>(string sql, Func<SqliteDataReader, R> read, params object[] parameters)
		{
			List<R> _rows = new List<R>();
			using(SqliteConnection _connection = open())
			using(SqliteCommand _command = command(_connection, sql, parameters))
			using(SqliteDataReader _reader = _command.ExecuteReader())
			{
				while(_reader.Read()) _rows.Add(read(_reader));
			}
			return _rows;
		}

		private static string text(SqliteDataReader reader, int index)
		{
			// Maps NULL to null.
			return reader.IsDBNull(index) ? null : reader.GetString(index);
		}
	}
}
