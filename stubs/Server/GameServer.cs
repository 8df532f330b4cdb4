// Stand-in for the game's HTTP servers (version check, lobby chat, serial registration).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Server
{
	public class GameServer
	{
		class Message
		{
			public int id;
			public string userName;
			public string message;
			public DateTime date;
		}

		readonly HttpListener m_listener = new HttpListener();
		readonly string m_version;
		readonly List<Message> m_messages = new List<Message>();
		Thread m_thread;

		public GameServer( int port, string version )
		{
			m_version = version;
			m_listener.Prefixes.Add( "http://127.0.0.1:" + port + "/" );
		}

		public void Start()
		{
			m_listener.Start();
			m_thread = new Thread( Loop ) { IsBackground = true };
			m_thread.Start();
		}

		public void Stop()
		{
			m_listener.Close();
		}

		void Loop()
		{
			while( m_listener.IsListening )
			{
				HttpListenerContext context;
				try { context = m_listener.GetContext(); }
				catch( Exception ) { return; }	// Stop() 後
				Handle( context );
			}
		}

		void Handle( HttpListenerContext context )
		{
			string path = context.Request.Url.AbsolutePath;
			Console.WriteLine( path );
			string body;
			using( StreamReader reader = new StreamReader( context.Request.InputStream, Encoding.UTF8 ) )
			{
				body = reader.ReadToEnd();
			}
			var form = HttpUtility.ParseQueryString( body, Encoding.UTF8 );
			string reply = Reply( path, form );
			HttpListenerResponse response = context.Response;
			if( reply == null )
			{
				response.StatusCode = 404;
				reply = "Not Found";
			}
			byte[] bytes = Encoding.UTF8.GetBytes( reply );
			response.ContentType = "text/plain; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write( bytes, 0, bytes.Length );
			response.Close();
		}

		string Reply( string path, System.Collections.Specialized.NameValueCollection form )
		{
			switch( path )
			{
			case "/ISAuthServer/system/systemVersionGetter":
				return m_version;	// 含まれていれば最新
			case "/ISAuthServer/auth/authenticationRegister":
				return "ERROR";		// 常に拒否
			case "/ISChatServer/chatRoomOpinion":
				lock( m_messages )
				{
					m_messages.Add( new Message { id = m_messages.Count + 1, userName = form["pkusnm"] ?? "",
						message = form["pkmsg"] ?? "", date = DateTime.Now } );
				}
				return "OK";
			case "/ISChatServer/chatRoomGetMessageList":
				return MessageList( ToInt( form["pklstid"], 0 ), ToInt( form["pklmt"], int.MaxValue ) );
			case "/ISChatServer/lobbyNotice":
				Console.WriteLine( "notice: " + form["pkmsg"] );
				return "OK";
			}
			return null;
		}

		string MessageList( int lastId, int limit )
		{
			StringBuilder sb = new StringBuilder( "{\"messageList\":[" );
			int lastedId = lastId;
			lock( m_messages )
			{
				int count = 0;
				for( int i = m_messages.Count - 1; i >= 0 && count < limit; i-- )
				{
					Message m = m_messages[i];
					if( m.id <= lastId ) break;
					if( count++ > 0 ) sb.Append( ',' );
					sb.Append( "{\"userName\":\"" ).Append( Escape( m.userName ) )
						.Append( "\",\"message\":\"" ).Append( Escape( m.message ) )
						.Append( "\",\"date\":\"" ).Append( m.date.ToString( "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture ) )
						.Append( "\"}" );
				}
				if( m_messages.Count > 0 ) lastedId = m_messages[m_messages.Count - 1].id;
			}
			return sb.Append( "],\"lastedId\":" ).Append( lastedId ).Append( '}' ).ToString();
		}

		static string Escape( string s )
		{
			return s.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" );
		}

		static int ToInt( string s, int fallback )
		{
			int value;
			return int.TryParse( s, out value ) ? value : fallback;
		}
	}
}
