// Part of the stand-in for RenderHeads.Media.AVProVideo (AVPro Video is not on this machine): reads a clip's
// duration and video size from its MP4 boxes (moov/mvhd timescale and duration, trak/tkhd width and height
// in 16.16 fixed point, mdia/hdlr track kind).
using System;
using System.IO;
using System.Text;

namespace RenderHeads.Media.AVProVideo {
	internal sealed class Mp4Header {
		internal double DurationMs;
		internal int Width;
		internal int Height;
		internal bool HasVideo;

		// Reads the header of the file; throws InvalidDataException when it has no movie header.
		internal static Mp4Header Read(string path) {
			using (var reader = new BinaryReader(File.OpenRead(path))) {
				var header = new Mp4Header();
				bool found = false;
				long length = reader.BaseStream.Length;
				long at = 0;
				while (at + 8 <= length) {
					long size;
					string type;
					long body = ReadBoxHeader(reader, at, length, out size, out type);
					if (type == "moov") {
						header.ReadMovie(reader, body, at + size);
						found = true;
						break;
					}
					at += size;
				}
				if (!found) throw new InvalidDataException("no moov box in " + path);
				return header;
			}
		}

		// Reads a box header at the position; returns where its body starts and gives its full size and type.
		private static long ReadBoxHeader(BinaryReader reader, long at, long end, out long size, out string type) {
			reader.BaseStream.Position = at;
			size = ReadUInt32(reader);
			type = Encoding.ASCII.GetString(reader.ReadBytes(4));
			long body = at + 8;
			if (size == 1) {
				size = (long)ReadUInt64(reader);
				body += 8;
			} else if (size == 0) {
				size = end - at;
			}
			if (size < body - at || at + size > end) throw new InvalidDataException("bad size of box " + type);
			return body;
		}

		private void ReadMovie(BinaryReader reader, long at, long end) {
			bool movieHeader = false;
			while (at + 8 <= end) {
				long size;
				string type;
				long body = ReadBoxHeader(reader, at, end, out size, out type);
				if (type == "mvhd") {
					int version = reader.ReadByte();
					reader.ReadBytes(3);
					reader.ReadBytes(version == 1 ? 16 : 8);
					uint timescale = ReadUInt32(reader);
					ulong duration = version == 1 ? ReadUInt64(reader) : ReadUInt32(reader);
					if (timescale == 0) throw new InvalidDataException("mvhd timescale is zero");
					DurationMs = duration * 1000.0 / timescale;
					movieHeader = true;
				} else if (type == "trak") {
					ReadTrack(reader, body, at + size);
				}
				at += size;
			}
			if (!movieHeader) throw new InvalidDataException("no mvhd box");
		}

		private void ReadTrack(BinaryReader reader, long at, long end) {
			int width = 0;
			int height = 0;
			string handler = null;
			while (at + 8 <= end) {
				long size;
				string type;
				long body = ReadBoxHeader(reader, at, end, out size, out type);
				if (type == "tkhd") {
					int version = reader.ReadByte();
					reader.ReadBytes(3);
					// times, track id, reserved, duration, reserved, layer, group, volume, reserved, matrix
					reader.ReadBytes(version == 1 ? 32 : 20);
					reader.ReadBytes(8 + 2 + 2 + 2 + 2 + 36);
					width = (int)(ReadUInt32(reader) >> 16);
					height = (int)(ReadUInt32(reader) >> 16);
				} else if (type == "mdia") {
					handler = ReadHandler(reader, body, at + size);
				}
				at += size;
			}
			if (handler == "vide" && !HasVideo) {
				HasVideo = true;
				Width = width;
				Height = height;
			}
		}

		private static string ReadHandler(BinaryReader reader, long at, long end) {
			while (at + 8 <= end) {
				long size;
				string type;
				ReadBoxHeader(reader, at, end, out size, out type);
				if (type == "hdlr") {
					// version and flags, pre_defined, then the handler type
					reader.ReadBytes(8);
					return Encoding.ASCII.GetString(reader.ReadBytes(4));
				}
				at += size;
			}
			return null;
		}

		private static uint ReadUInt32(BinaryReader reader) {
			byte[] b = reader.ReadBytes(4);
			if (b.Length < 4) throw new EndOfStreamException();
			return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
		}

		private static ulong ReadUInt64(BinaryReader reader) {
			return (ulong)ReadUInt32(reader) << 32 | ReadUInt32(reader);
		}
	}
}
