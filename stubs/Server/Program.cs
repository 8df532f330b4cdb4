// Stand-in for the game's HTTP servers (version check, lobby chat, serial registration).
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static void Main( string[] args )
		{
			int port = 8080;
			string version = "";
			for( int i = 0; i + 1 < args.Length; i++ )
			{
				if( args[i] == "--port" ) port = int.Parse( args[++i] );
				else if( args[i] == "--version" ) version = args[++i];
			}
			new GameServer( port, version ).Start();
			Console.WriteLine( "listening on 127.0.0.1:" + port );
			Thread.Sleep( Timeout.Infinite );
		}
	}
}
