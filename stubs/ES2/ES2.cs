// Small working replacement for Easy Save 2: typed values by tag in files under Application.persistentDataPath, optionally encrypted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class ES2Settings
{
	public enum SaveLocation { File }
	public SaveLocation saveLocation = SaveLocation.File;
	public bool encrypt;
	public string encryptionPassword = string.Empty;
	public string filename;
	public string tag;

	/// <summary>"file?tag=name"</summary>
	public ES2Settings( string path )
	{
		int i = path.IndexOf( "?tag=", StringComparison.Ordinal );
		filename = i < 0 ? path : path.Substring( 0, i );
		tag = i < 0 ? string.Empty : path.Substring( i + 5 );
	}
}

public static class ES2
{
	public static bool Exists( string path )
	{
		ES2Settings at = new ES2Settings( path );
		Dictionary<string, string> entries = Read( at.filename );
		return entries != null && ( at.tag.Length == 0 || entries.ContainsKey( at.tag ) );
	}

	public static void Save<T>( T data, string path, ES2Settings settings = null )
	{
		ES2Settings at = new ES2Settings( path );
		Dictionary<string, string> entries = Read( at.filename ) ?? new Dictionary<string, string>();
		byte[] bytes = JsonSerializer.SerializeToUtf8Bytes( data );
		bool encrypt = settings != null && settings.encrypt;
		// This stub stores each tag as a text line of prefixed base64 JSON and rewrites the whole
		// file on each save, whereas Easy Save 2 writes its own binary format, so files from one
		// are not readable by the other.
		entries[at.tag] = ( encrypt ? "E:" + Convert.ToBase64String( Crypt( bytes, settings.encryptionPassword, true ) ) : "P:" + Convert.ToBase64String( bytes ) );
		StringBuilder sb = new StringBuilder();
		foreach( var e in entries ) sb.Append( e.Key ).Append( '\t' ).Append( e.Value ).Append( '\n' );
		File.WriteAllText( FullPath( at.filename ), sb.ToString() );
	}

	public static T Load<T>( string path, ES2Settings settings = null )
	{
		ES2Settings at = new ES2Settings( path );
		Dictionary<string, string> entries = Read( at.filename );
		string value;
		if( entries == null || !entries.TryGetValue( at.tag, out value ) ) {
			throw new IOException( "Easy Save 2: tag '" + at.tag + "' was not found in " + at.filename );
		}
		byte[] bytes = Convert.FromBase64String( value.Substring( 2 ) );
		if( value[0] == 'E' ) {
			if( settings == null || !settings.encrypt ) throw new IOException( "Easy Save 2: '" + at.tag + "' is encrypted" );
			bytes = Crypt( bytes, settings.encryptionPassword, false );
		}
		return JsonSerializer.Deserialize<T>( bytes );
	}

	public static List<T> LoadList<T>( string path, ES2Settings settings = null )
	{
		return Load<List<T>>( path, settings );
	}

	static string FullPath( string filename ) { return Path.Combine( Application.persistentDataPath, filename ); }

	static Dictionary<string, string> Read( string filename )
	{
		string full = FullPath( filename );
		if( !File.Exists( full ) ) return null;
		Dictionary<string, string> entries = new Dictionary<string, string>();
		foreach( string line in File.ReadAllLines( full ) ) {
			int i = line.IndexOf( '\t' );
			if( i > 0 ) entries[line.Substring( 0, i )] = line.Substring( i + 1 );
		}
		return entries;
	}

	// AES、鍵はパスワードから、IV は先頭 16 バイト
	static byte[] Crypt( byte[] data, string password, bool isEncrypt )
	{
		using( Aes aes = Aes.Create() ) {
			aes.Key = Rfc2898DeriveBytes.Pbkdf2( password, Encoding.UTF8.GetBytes( "ES2.salt" ), 1000, HashAlgorithmName.SHA256, 32 );
			if( isEncrypt ) {
				aes.GenerateIV();
				byte[] body = aes.EncryptCbc( data, aes.IV );
				byte[] all = new byte[16 + body.Length];
				aes.IV.CopyTo( all, 0 );
				body.CopyTo( all, 16 );
				return all;
			}
			return aes.DecryptCbc( data.AsSpan( 16 ).ToArray(), data.AsSpan( 0, 16 ).ToArray() );
		}
	}
}
