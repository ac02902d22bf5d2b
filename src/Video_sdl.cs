/*
 * Runs an SDL window with an OpenGL context for the Video base class. The constructor opens a
 * 640x480 window, and resize rebuilds the mode at Width x Height and resets the GL viewport and
 * matrices. Display is the main loop: each pass drains SDL events, updates the music, draws the
 * effects and swaps buffers, until Quit is set or the music ends.
 */
using System;
using System.Runtime.InteropServices;
using Tao.Sdl;
using Microsoft.Win32;
using Tao.OpenGl;

namespace Talnetec
{
	public class Video_sdl : Video
	{

		/// <summary>
		/// Refilled on every resize from the current GL context and only written to the console
		/// here.
		/// </summary>
		static string glVersion;
		static string vendor;
		static string videoCard;

		public Video_sdl()
		{			
			Sdl.SDL_Init(Sdl.SDL_INIT_VIDEO);

			int videoflags=Sdl.SDL_OPENGL | 
							Sdl.SDL_RESIZABLE;
			// This first mode has no SDL_DOUBLEBUF; Init calls resize, which replaces it with the
			// configured size and flags.
			Sdl.SDL_SetVideoMode(640, 480, 0, videoflags);
		}

		public override void setTitle(string title)
		{
			Sdl.SDL_WM_SetCaption(title,null);
		}

		public override void Init()
		{			
			Console.WriteLine("video init called");
			resize();
		}

		
		public override void resize() {
			Console.WriteLine("resizing to "+Width+"x"+Height);
			
			int videoflags=Sdl.SDL_DOUBLEBUF |
							Sdl.SDL_OPENGL |
							Sdl.SDL_RESIZABLE;
			if (FullScreen) videoflags|=Sdl.SDL_FULLSCREEN;

			Sdl.SDL_SetVideoMode(Width, Height, 0, videoflags);
			Sdl.SDL_ShowCursor(0);

			glVersion=Gl.glGetString(Gl.GL_VERSION);
			videoCard=Gl.glGetString(Gl.GL_RENDERER);
			vendor=Gl.glGetString(Gl.GL_VENDOR);
			Console.WriteLine("GL_VERSION:"+glVersion);
			Console.WriteLine("GL_RENDERER:"+videoCard);
			Console.WriteLine("GL_VENDOR:"+vendor);

			// Viewport and matrices are set after the mode change so they apply to the new
			// surface.
			Gl.glViewport(0, 0, Width, Height);

			Gl.glMatrixMode(Gl.GL_PROJECTION);

			// With both matrices at identity, drawing uses GL's default -1..1 coordinates.
			Gl.glLoadIdentity();

			Gl.glMatrixMode(Gl.GL_MODELVIEW);

			Gl.glLoadIdentity();
		}

		public override void Display()
		{
				
			while (Quit==false) {
				//catch sdl-events
				Sdl.SDL_Event evt;
				while (Sdl.SDL_PollEvent(out evt)!=0) {
					switch(evt.type) {
						case Sdl.SDL_QUIT:
							Console.WriteLine("user wants to escape");
							Quit=true;
							break;
						case Sdl.SDL_VIDEORESIZE:
							Console.WriteLine("user wants to resize");
							Resize(evt.resize.w, evt.resize.h);
							break;						
						case Sdl.SDL_KEYDOWN:
							if (evt.key.keysym.sym==Sdl.SDLK_ESCAPE) Quit=true;
							// 'a'/'s' seek by 1, 'x' back by 10, 'z' forward by 10; every key,
							// Escape included, is also passed to KeyBoard below.
							switch(evt.key.keysym.sym) {
								case 'a' : 
									Music.Seek(-1);
									Console.WriteLine("seek -1");
									break;
								case 's' : 
									Music.Seek(1);
									Console.WriteLine("seek +1");
									break;
								case 'x' : 
									Music.Seek(-10);
									Console.WriteLine("seek -10");
									break;
								case 'z' : 
									Music.Seek(10);
									Console.WriteLine("seek +10");
									break;												
								case 'y' :
									break;
							}
							KeyBoard.KeyPressed((char)evt.key.keysym.sym);
							break;
						case Sdl.SDL_KEYUP:
							break;
						case Sdl.SDL_MOUSEMOTION:
							break;
						case Sdl.SDL_MOUSEBUTTONDOWN:
							break;
						case Sdl.SDL_MOUSEBUTTONUP:
							break;					
					}
				}
					
				// Every 100 frames, fps is 100 divided by the elapsed seconds, e.g. 100 frames in
				// 2000 ms gives 50.
				Counter--;
				if (Counter==0) {				
					fps=100/((DateTime.Now-lastDrawn).TotalMilliseconds/1000.0);
					Title="fps ["+fps+"]";
					lastDrawn=DateTime.Now; 
					Counter=100;
				}
				Core.Music.UpdateSamples();
				// The loop ends when the music finishes, even if Quit is still false.
				if (Core.Music.Einde()) {
					return;
				}
				effectManager.Draw(Counter);
				Gl.glFlush();
				Sdl.SDL_GL_SwapBuffers();
				
			}
		}
	}
}
