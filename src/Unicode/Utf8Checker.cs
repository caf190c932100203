using System.IO;

namespace Unicode
{
	/// <summary>
	/// UTF-8 checker.
	/// </summary>
	public class Utf8Checker : IUtf8Checker
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Unicode.Utf8Checker"/> class.
		/// </summary>
		public Utf8Checker()
		{
		}

		public bool Check(string fileName)
		{
			// Open the file using a buffered stream.
			using (var stream = new BufferedStream(File.OpenRead(fileName)))
			{
				return this.IsUtf8(stream);
			}
		}

		/// <summary>
		/// Determines whether the specified stream is UTF8 encoded.
		/// </summary>
		/// <param name="stream">The stream to check.</param>
		/// <returns>
		///	Returns <c>true</c> if is UTF-8; otherwise, returns <c>false</c>.
		/// </returns>
		public bool IsUtf8(Stream stream)
		{
			int BufferSize = 4096;
			byte[] data;
			int readCount;
			do
			{
				data = new byte[BufferSize];
				stream.Seek(0, SeekOrigin.Begin);

				readCount = stream.Read(data, 0, BufferSize);
				if (readCount < BufferSize)
					break;

				data = null;
				BufferSize *= 2;

			} while (true);

			return IsUtf8(data, readCount);

		}

		/// <summary>
		/// Determines whether the buffer is valid UTF-8.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="length">The length of the buffer.</param>
		/// <returns>
		///   <c>true</c> if is the buffer valid UTF-8; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsUtf8(byte[] buffer, int length)
		{
			int position = 0;
			int bytes = 0;

			// IsValid sets bytes to at least 1 whenever position is below length, so the loop
			// always advances.
			while (position < length)
			{
				if (!IsValid(buffer, position, length, ref bytes))
				{
					return false;
				}

				position += bytes;
			}

			return true;
		}

		/// <summary>
		/// Determines whether the sequence is a valid UTF-8 code point.
		/// </summary>
		/// <param name="buffer">The buffer to read from.</param>
		/// <param name="position">The position to being reading from.</param>
		/// <param name="length">The length of the buffer.</param>
		/// <param name="bytes">The number of bytes forming this code point, or 0 if invalid.</param>
		/// <returns><c>true</c> if is valid; otherwise, <c>false</c>.</returns>
		public static bool IsValid(byte[] buffer, int position, int length, ref int bytes)
		{
			// A length beyond the buffer would index past its end.
			if (length > buffer.Length)
				throw new System.ArgumentException("Invalid length");

			// Reaching the end is valid and consumes zero bytes.
			if (position > length - 1)
			{
				bytes = 0;
				return true;
			}

			byte ch = buffer[position];

			if (ch <= 0x7F)
			{
				bytes = 1;
				return true;
			}

			// C0 and C1 are excluded because they could only encode ASCII in two bytes, an
			// overlong form.
			if (ch >= 0xC2 && ch <= 0xDF)
			{
				if (position > length - 2)
				{
					bytes = 0;
					return false;
				}

				if (buffer[position + 1] < 0x80 || buffer[position + 1] > 0xBF)
				{
					bytes = 0;
					return false;
				}

				bytes = 2;
				return true;
			}

			// After E0, the second byte must be A0–BF to reject overlong three-byte forms.
			if (ch == 0xE0)
			{
				if (position > length - 3)
				{
					bytes = 0;
					return false;
				}

				if (buffer[position + 1] < 0xA0 || buffer[position + 1] > 0xBF ||
					buffer[position + 2] < 0x80 || buffer[position + 2] > 0xBF)
				{
					bytes = 0;
					return false;
				}

				bytes = 3;
				return true;
			}

			// After ED, the second byte must be 80–9F to reject the surrogates D800–DFFF.
			if (ch >= 0xE1 && ch <= 0xEF)
			{
				if (position > length - 3)
				{
					bytes = 0;
					return false;
				}

				if (buffer[position + 1] < 0x80 || buffer[position + 1] > (ch == 0xED ? 0x9F : 0xBF) ||
					buffer[position + 2] < 0x80 || buffer[position + 2] > 0xBF)
				{
					bytes = 0;
					return false;
				}

				bytes = 3;
				return true;
			}

			// After F0, the second byte must be 90–BF to reject overlong four-byte forms.
			if (ch == 0xF0)
			{
				if (position > length - 4)
				{
					bytes = 0;
					return false;
				}

				if (buffer[position + 1] < 0x90 || buffer[position + 1] > 0xBF ||
					buffer[position + 2] < 0x80 || buffer[position + 2] > 0xBF ||
					buffer[position + 3] < 0x80 || buffer[position + 3] > 0xBF)
				{
					bytes = 0;
					return false;
				}

				bytes = 4;
				return true;
			}

			// After F4, the second byte is limited to 80–8F, capping code points at U+10FFFF.
			if (ch == 0xF4)
			{
				if (position > length - 4)
				{
					bytes = 0;
					return false;
				}

				if (buffer[position + 1] < 0x80 || buffer[position + 1] > 0x8F ||
					buffer[position + 2] < 0x80 || buffer[position + 2] > 0xBF ||
					buffer[position + 3] < 0x80 || buffer[position + 3] > 0xBF)
				{
					bytes = 0;
					return false;
				}

				bytes = 4;
				return true;
			}

			if (ch >= 0xF1 && ch <= 0xF3)
			{
				if (position > length - 4)
				{
					bytes = 0;
					return false;
				}

				if (buffer[position + 1] < 0x80 || buffer[position + 1] > 0xBF ||
					buffer[position + 2] < 0x80 || buffer[position + 2] > 0xBF ||
					buffer[position + 3] < 0x80 || buffer[position + 3] > 0xBF)
				{
					bytes = 0;
					return false;
				}

				bytes = 4;
				return true;
			}

			// Stray continuation bytes 80–BF, and leads C0, C1 or F5–FF, are never valid here.
			return false;
		}
	}
}
