// Stand-in for the Flash engine that turned MML (the <Media>...<frame>...</Media> text that
// AnimationMML / animationsMML write) into .swf files. It writes a valid minimal SWF: the header
// carries the stage size, frame rate and frame count read from the MML, then SetBackgroundColor,
// one ShowFrame per top-level <frame> and End. Nothing draws the shapes.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Swf
{
	/// <summary>
	/// Reads everything from one regex pass over the tags: the Media start tag gives size,
	/// frameRate and background or bgcolor, each falling back to 550x400, 12 and 0xFFFFFF when
	/// missing or unparsable, and frame start tags are counted after it while no movieclip is open.
	/// The body is built in memory first so the uncompressed header can carry the total length, 8
	/// plus the body.
	/// </summary>
	public static class SwfWriter
	{
		static readonly Regex tagRegex = new Regex(@"<(/?)([A-Za-z]+)\b([^<>]*?)(/?)>", RegexOptions.Singleline);

		/// <summary>Writes the SWF for the given MML text to swfPath.</summary>
		public static void WriteSwf(string mml, string swfPath)
		{
			double width = 550, height = 400, frameRate = 12;
			int background = 0xFFFFFF, frames = 0, clipDepth = 0;
			bool inMedia = false;

			foreach (Match tag in tagRegex.Matches(mml ?? ""))
			{
				bool closing = tag.Groups[1].Value == "/";
				bool selfClosing = tag.Groups[4].Value == "/";
				string name = tag.Groups[2].Value.ToLowerInvariant();
				string attributes = tag.Groups[3].Value;
				if (name == "media" && !closing)
				{
					inMedia = true;
					string size = Attribute(attributes, "size");
					if (size != null)
					{
						string[] parts = size.Split(',');
						width = ParseNumber(parts[0], width);
						if (parts.Length > 1) height = ParseNumber(parts[1], height);
					}
					frameRate = ParseNumber(Attribute(attributes, "frameRate"), frameRate);
					string colour = Attribute(attributes, "background") ?? Attribute(attributes, "bgcolor");
					if (colour != null) background = ParseColour(colour, background);
				}
				else if (name == "movieclip" && !selfClosing)
					clipDepth += closing ? (clipDepth > 0 ? -1 : 0) : 1;
				else if (name == "frame" && !closing && inMedia && clipDepth == 0)
					frames++;
			}

			using (MemoryStream body = new MemoryStream())
			{
				WriteRect(body, (int)Math.Round(width * 20), (int)Math.Round(height * 20));
				int rate = (int)Math.Round(frameRate * 256);
				body.WriteByte((byte)(rate & 0xFF));
				body.WriteByte((byte)((rate >> 8) & 0xFF));
				body.WriteByte((byte)(frames & 0xFF));
				body.WriteByte((byte)((frames >> 8) & 0xFF));
				WriteTagHeader(body, 9, 3); // SetBackgroundColor
				body.WriteByte((byte)(background >> 16));
				body.WriteByte((byte)(background >> 8));
				body.WriteByte((byte)background);
				for (int i = 0; i < frames; i++)
					WriteTagHeader(body, 1, 0); // ShowFrame
				WriteTagHeader(body, 0, 0); // End

				string folder = Path.GetDirectoryName(Path.GetFullPath(swfPath));
				if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
				using (FileStream file = File.Create(swfPath))
				{
					file.Write(new byte[] { (byte)'F', (byte)'W', (byte)'S', 8 }, 0, 4);
					uint length = (uint)(8 + body.Length);
					file.Write(BitConverter.GetBytes(length), 0, 4);
					body.WriteTo(file);
				}
			}
		}

		static string Attribute(string attributes, string name)
		{
			Match m = Regex.Match(attributes, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
			if (!m.Success) return null;
			return m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
		}

		static double ParseNumber(string text, double fallback)
		{
			double value;
			if (text != null && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value > 0)
				return value;
			return fallback;
		}

		static int ParseColour(string text, int fallback)
		{
			text = text.Trim();
			if (text.StartsWith("#")) text = text.Substring(1);
			else if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) text = text.Substring(2);
			int value;
			if (int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
				return value & 0xFFFFFF;
			return fallback;
		}

		static void WriteTagHeader(Stream stream, int code, int length)
		{
			int header = (code << 6) | length;
			stream.WriteByte((byte)(header & 0xFF));
			stream.WriteByte((byte)(header >> 8));
		}

		// RECT: Nbits (5 bits) then Xmin, Xmax, Ymin, Ymax as signed Nbits values, byte aligned.
		static void WriteRect(Stream stream, int xMax, int yMax)
		{
			int bits = 1;
			while ((Math.Max(xMax, yMax) >> (bits - 1)) != 0) bits++;
			long buffer = 0; int used = 0;
			Action<int, int> put = (value, count) =>
			{
				for (int i = count - 1; i >= 0; i--)
				{
					buffer = (buffer << 1) | (uint)((value >> i) & 1);
					if (++used == 8) { stream.WriteByte((byte)buffer); buffer = 0; used = 0; }
				}
			};
			put(bits, 5); put(0, bits); put(xMax, bits); put(0, bits); put(yMax, bits);
			if (used > 0) stream.WriteByte((byte)(buffer << (8 - used)));
		}
	}
}
