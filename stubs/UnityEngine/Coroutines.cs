// Stand-in for Unity's coroutine yields (Unity engine, not rebuilt): Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation, WWW of a file:// PNG.
using System.Collections;
using System.IO;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal Coroutine waiter;
		internal int frame;
		internal double until;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class WWW
	{
		readonly Texture2D _texture;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path == null || !File.Exists(path))
			{
				error = "Couldn't open file " + (path ?? url);
				return;
			}
			byte[] b = File.ReadAllBytes(path);
			bool png = b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G' && b[12] == 'I' && b[13] == 'H' && b[14] == 'D' && b[15] == 'R';
			_texture = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
		}

		static int BigEndian(byte[] b, int at)
		{
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}

		public string error { get; private set; }

		public bool isDone
		{
			get { return true; }
		}

		public Texture2D texture
		{
			get { return _texture; }
		}
	}
}
