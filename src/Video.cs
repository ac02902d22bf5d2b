using System;

namespace Talnetec
{
	/// <summary>
	/// Base of the video window: its size, title and the state that the display loop shares.
	/// </summary>
	public abstract class Video
	{
		public int Width=640;
		public int Height=480;
		public bool FullScreen;
		public bool Quit;
		public int Counter=100;
		public double fps;
		public DateTime lastDrawn=DateTime.Now;
		public KeyBoard KeyBoard=new KeyBoard();
		public EffectManager effectManager=new EffectManager();

		public Music Music {
			get { return Core.Music; }
		}

		public string Title {
			set { setTitle(value); }
		}

		public void Resize(int w, int h)
		{
			Width=w;
			Height=h;
			resize();
		}

		public abstract void setTitle(string title);
		public abstract void Init();
		public abstract void resize();
		public abstract void Display();
	}
}
