using Tao.OpenGl;

namespace Talnetec
{
	/// <summary>
	/// Draws the samples that the music mixed last as a waveform across the window.
	/// </summary>
	public class EffectManager
	{
		public void Draw(int counter)
		{
			short[] samples=Core.Music.Samples;
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT);
			Gl.glBegin(Gl.GL_LINE_STRIP);
			for (int i=0; i<samples.Length; i++)
				Gl.glVertex2f(2f*i/(samples.Length-1)-1, samples[i]/32768f);
			Gl.glEnd();
		}
	}
}
