namespace Talnetec
{
	/// <summary>
	/// Keeps the last key pressed.
	/// </summary>
	public class KeyBoard
	{
		public char LastKey;

		public void KeyPressed(char key)
		{
			LastKey=key;
		}
	}
}
