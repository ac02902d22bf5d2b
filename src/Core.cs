using System;
using Tao.Sdl;

namespace Talnetec
{
	/// <summary>
	/// The start: plays the music file given first and shows it until quit or its end.
	/// </summary>
	public class Core
	{
		public static Music Music;

		public static void Main(string[] args)
		{
			Music=new Music(args[0]);
			Video video=new Video_sdl();
			video.FullScreen=Array.IndexOf(args, "-fullscreen")>0;
			video.Init();
			video.Display();
			Sdl.SDL_Quit();
		}
	}
}
