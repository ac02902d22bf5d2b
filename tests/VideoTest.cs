/*
 * Drives Video_sdl through SDL and OpenGL with live audio. Each test starts music from test.ogg
 * and initialises a subclass that records its title. Most tests then queue synthetic SDL events or
 * set samples and check Quit, the music position, the window surface, the viewport or drawn
 * pixels. TearDown closes the mixer and SDL so the next test starts from a fresh session.
 */
using System;
using System.Runtime.InteropServices;
using NUnit.Framework;
using Tao.OpenGl;
using Tao.Sdl;
using Talnetec;

[TestFixture]
public class VideoTest
{
	/// <summary>
	/// Captures the caption in a field instead of setting a window title, so tests can read it.
	/// </summary>
	class TestVideo : Video_sdl
	{
		public string Caption;

		public override void setTitle(string title)
		{
			Caption=title;
		}
	}

	TestVideo Start(bool fullScreen)
	{
		// Replaced on every start, so playback state never carries over between tests.
		Core.Music=new Music("test.ogg");
		TestVideo video=new TestVideo();
		video.FullScreen=fullScreen;
		video.Init();
		return video;
	}

	void Push(byte type, int key)
	{
		Sdl.SDL_Event evt=new Sdl.SDL_Event();
		evt.type=type;
		evt.key.keysym.sym=key;
		// Events are only queued here; Display is called afterwards to handle them.
		Sdl.SDL_PushEvent(out evt);
	}

	[TearDown]
	public void Close()
	{
		SdlMixer.Mix_CloseAudio();
		Sdl.SDL_Quit();
	}

	[Test]
	public void FullScreenAndResize()
	{
		Start(true);
		Sdl.SDL_Surface surface=(Sdl.SDL_Surface)Marshal.PtrToStructure(Sdl.SDL_GetVideoSurface(), typeof(Sdl.SDL_Surface));
		Assert.AreNotEqual(0, surface.flags&Sdl.SDL_FULLSCREEN);
		Start(false).Resize(320, 200);
		int[] viewport=new int[4];
		Gl.glGetIntegerv(Gl.GL_VIEWPORT, viewport);
		Assert.AreEqual(new int[] {0, 0, 320, 200}, viewport);
	}

	[Test]
	public void KeysSeekAndEscapeQuits()
	{
		TestVideo video=Start(false);
		// Escape is pushed last, after the three letter keys, and the test expects it as LastKey
		// with Quit set.
		foreach (int key in new int[] {'a', 's', 'z', Sdl.SDLK_ESCAPE}) Push(Sdl.SDL_KEYDOWN, key);
		video.Display();
		Assert.IsTrue(video.Quit);
		// The half-second tolerance allows for clock time passing during the run.
		Assert.AreEqual(11, Core.Music.Position, 0.5);
		Assert.AreEqual((char)Sdl.SDLK_ESCAPE, video.KeyBoard.LastKey);
	}

	[Test]
	public void WindowCloseQuits()
	{
		TestVideo video=Start(false);
		Push(Sdl.SDL_QUIT, 0);
		video.Display();
		Assert.IsTrue(video.Quit);
	}

	[Test]
	public void EndsWithMusicAfterFpsTitle()
	{
		TestVideo video=Start(false);
		// With no events queued, Display is expected to return once the music ends, leaving Quit
		// false.
		video.Display();
		Assert.IsFalse(video.Quit);
		Assert.IsTrue(Core.Music.Einde());
		StringAssert.StartsWith("fps [", video.Caption);
	}

	[Test]
	public void DrawsSamplesAsLine()
	{
		TestVideo video=Start(false);
		Core.Music.Samples=new short[] {16448, 16448};
		video.effectManager.Draw(100);
		Assert.IsTrue(Lit(360));
		Assert.IsFalse(Lit(120));
	}

	bool Lit(int row)
	{
		// One byte per pixel because only GL_RED is read, across a row 640 pixels wide.
		byte[] pixels=new byte[640];
		Gl.glReadPixels(0, row, 640, 1, Gl.GL_RED, Gl.GL_UNSIGNED_BYTE, pixels);
		return Array.IndexOf(pixels, (byte)255)>=0;
	}

	[Test]
	public void UnloadableFileThrows()
	{
		Assert.Throws<Exception>(delegate { new Music("missing.ogg"); });
	}
}
