/*
 * Opens SDL_mixer at 44100 Hz with 16-bit stereo output, then loads the music file and starts it
 * playing once. Position is measured on the wall clock from a start time, and Seek shifts that
 * start time. A post-mix hook copies each mixed buffer into a fresh short array, and UpdateSamples
 * later publishes it as Samples.
 */
using System;
using Tao.Sdl;

namespace Talnetec
{
	/// <summary>
	/// A music file played once through SDL_mixer, with its position, seek and the samples mixed last.
	/// </summary>
	public class Music
	{
		public short[] Samples=new short[0];
		short[] mixed=new short[0];
		DateTime started=DateTime.Now;
		/// <summary>
		/// Kept in a field so the delegate handed to native code stays referenced while SDL_mixer
		/// calls it.
		/// </summary>
		SdlMixer.MixFunctionDelegate postMix;

		public Music(string file)
		{
			SdlMixer.Mix_OpenAudio(44100, (short)Sdl.AUDIO_S16SYS, 2, 1024);
			IntPtr music=SdlMixer.Mix_LoadMUS(file);
			if (music==IntPtr.Zero) throw new Exception(SdlMixer.Mix_GetError());
			postMix=PostMix;
			SdlMixer.Mix_SetPostMix(postMix, IntPtr.Zero);
			SdlMixer.Mix_PlayMusic(music, 1);
		}

		public double Position {
			get { return (DateTime.Now-started).TotalSeconds; }
		}

		public void Seek(int seconds)
		{
			// Clamped at zero, so seeking back 10 seconds from 3 restarts at 0.
			double position=Math.Max(0, Position+seconds);
			SdlMixer.Mix_SetMusicPosition(position);
			// Moving the start keeps Position equal to the new place: at 20 seconds, started
			// becomes 20 seconds ago.
			started=DateTime.Now.AddSeconds(-position);
		}

		void PostMix(IntPtr udata, byte[] stream, int len)
		{
			// len counts bytes at two per 16-bit sample, so 4096 bytes give 2048 interleaved
			// stereo samples.
			short[] samples=new short[len/2];
			Buffer.BlockCopy(stream, 0, samples, 0, len);
			// Kept apart from Samples, so the public array changes only when UpdateSamples is
			// called.
			mixed=samples;
		}

		public void UpdateSamples()
		{
			Samples=mixed;
		}

		public bool Einde()
		{
			return SdlMixer.Mix_PlayingMusic()==0;
		}
	}
}
