/*
 * Models the headers of an MPEG-1/2 video stream (sequence, GOP, picture and sequence end) and
 * keeps them in an index list that parses each header from the file only when it is first
 * accessed. Mpeg2ObjectList.Add builds the index in stream order. It merges field pairs into one
 * Picture and links each GOP to a Sequence directly before it. CreatePictureDecoderOrder then
 * numbers and sorts the pictures, and it must run before the frame-position helpers. All parsing
 * calls share the FileBuffer set up by Open and lock the list while they use it. IndexContainer
 * saves the index as XML and reloads it from that XML or from a binary index, rebuilding the list
 * through Add.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Zenrario.Common;

namespace Zenrario.AVStreams
{
	/// <summary>
	/// Each start code constant is the byte that follows the 00 00 01 prefix. Each table is indexed
	/// directly by a 4-bit header field, so it has 16 entries for codes 0 to 15.
	/// </summary>
	public class Mpeg12VideoConst
	{
		public const byte PictureStartCode = 0x00;
		public const byte UserDataStartCode = 0xb2;
		public const byte SequenceStartCode = 0xb3;
		public const byte SequenceErrorCode = 0xb4;
		public const byte ExtensionStartCode = 0xb5;
		public const byte SequenceEndCode = 0xb7;
		public const byte GroupStartCode = 0xb8;

		/// <summary>
		/// These IDs are compared with the upper four bits of the first byte after an extension
		/// start code, as Picture.InternalParse does.
		/// </summary>
		public const byte SequenceExtensionID = 1;
		public const byte SequenceDisplayExtensionID = 2;
		public const byte PictureCodingExtensionID = 8;

		/// <summary>
		/// Indexed by aspect_ratio_information. Entry 4 is built from 2.21 with two decimals,
		/// giving "2.21:1".
		/// </summary>
		public static readonly string[] Mpeg2RatioInfo = new string[]
		{
			"forbidden",
			"1:1", "4:3", "16:9", (221m / 100m).ToString("0.00") + ":1",
			"reserved", "reserved", "reserved", "reserved", "reserved",
			"reserved", "reserved", "reserved", "reserved", "reserved",
			"reserved"
		};

		/// <summary>
		/// Numeric counterpart of Mpeg2RatioInfo. -1 marks forbidden and reserved codes so callers
		/// can tell them apart from a real ratio.
		/// </summary>
		public static readonly decimal[] Mpeg2RatioValue = new decimal[]
		{
			-1M,
			1M, 4M / 3M, 16M / 9M, 221M / 100M,
			-1M, -1M, -1M, -1M, -1M,
			-1M, -1M, -1M, -1M, -1M,
			-1M
		};

		/// <summary>
		/// For MPEG-1 the same 4-bit code selects a pixel aspect ratio rather than a display ratio,
		/// and code 1 means square pixels.
		/// </summary>
		public static readonly string[] Mpeg1RatioInfo = new string[]
		{
			"forbidden",
			1.0M.ToString("0.0"),
			0.6735M.ToString("0.0000"),
			0.7031M.ToString("0.0000"),
			0.7615M.ToString("0.0000"),
			0.8055M.ToString("0.0000"),
			0.8437M.ToString("0.0000"),
			0.8935M.ToString("0.0000"),
			0.9157M.ToString("0.0000"),
			0.9815M.ToString("0.0000"),
			1.0255M.ToString("0.0000"),
			1.0695M.ToString("0.0000"),
			1.095M.ToString("0.000"),
			1.1575M.ToString("0.0000"),
			1.2015M.ToString("0.0000"),
			"reserved"
		};

		public static readonly decimal[] Mpeg1RatioValue = new decimal[]
		{
			-1M,
			1M,
			0.6735M, 0.7031M, 0.7615M, 0.8055M,
			0.8437M, 0.8935M, 0.9157M, 0.9815M,
			1.0255M, 1.0695M, 1.095M, 1.1575M,
			1.2015M, -1M
		};

		/// <summary>
		/// Indexed by frame_rate_code; for example, code 4 gives 30000/1001, about 29.97. Codes 0
		/// and 9 to 15 hold 1, so every 4-bit code yields a positive rate for RecalculateBitrate.
		/// </summary>
		public static readonly decimal[] MpegFrameRate = new decimal[]
		{
			1M, 24000M/1001M, 24M, 25M, 30000M/1001M, 30M, 50M, 60000M/1001M, 60M,
			  1M,      1M,  1M,  1M,      1M,  1M,  1M
		};
	}

	/// <summary>
	/// Basic MPEG video header class
	/// </summary>
	public abstract class Mpeg12Object: ICloneable
	{
		/// <summary>
		/// Set after the first Parse attempt, whether it succeeds or fails, so a header is read
		/// from the media at most once.
		/// </summary>
		bool isCached = false;
		/// <summary>
		/// Byte offset of the header's 4-byte start code in the stream. It is stored in the XML
		/// index as "adr".
		/// </summary>
		public long adress;
		/// <summary>
		/// -1 until the object is added to Mpeg2ObjectList. A merged second field shares the index
		/// of its first field.
		/// </summary>
		internal int listIndex = -1;

		public int ListIndex {
			get { return listIndex; }
			set { listIndex = value; }
		}
		/// <summary>
		/// Called with the buffer positioned just past the 4-byte start code.
		/// </summary>
		protected abstract void InternalParse(InputBuffer inBuf);

		/// <summary>
		/// With setStreamPointer true, the method seeks to adress + 4 to skip the start code. With
		/// false, the stream must already sit just after the start code, and adress is derived from
		/// the current position. Any exception yields false, but because isCached is set in
		/// finally, later calls return true without parsing again.
		/// </summary>
		internal bool Parse(FileBuffer mediastream, bool setStreamPointer)
		{
			try
			{
				if (!isCached)
				{
					if (setStreamPointer)
					{
						mediastream.Seek(adress + 4, SeekOrigin.Begin);
					}
					else
					{
						adress = mediastream.Position - 4;
					}
					InternalParse(mediastream);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				isCached = true;
			}
		}

		/// <summary>
		/// Same once-only parse, but from an in-memory byte array through an ArrayBuffer built from
		/// adress, offset + 4 and upperBound.
		/// </summary>
		internal bool Parse(byte[] data, int offset, int upperBound)
		{
			try
			{
				if (!isCached)
				{
					ArrayBuffer buf = new ArrayBuffer(data, adress, offset + 4, upperBound);
					InternalParse(buf);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				isCached = true;
			}
		}

		/// <summary>
		/// Subclasses override this to load data beyond the basic header.
		/// Mpeg2ObjectList.EnsureExtendedData calls it while holding its lock.
		/// </summary>
		internal virtual void EnsureExtendedData(FileBuffer mediastream)
		{
		}

		internal virtual void Serialize(XmlTextWriter xtw)
		{
			xtw.WriteAttributeString("adr", adress.ToString());
		}

		internal virtual void Deserialize(XmlTextReader xtr)
		{
			string s = xtr.GetAttribute("adr");
			adress = long.Parse(s);
		}

		#region ICloneable Members

		/// <summary>
		/// Shallow copy, so arrays and object references are shared with the original.
		/// </summary>
		public virtual object Clone()
		{
			return this.MemberwiseClone();
		}

		#endregion
	}


	/// <summary>
	/// Sequence
	/// </summary>
	public partial class Sequence: Mpeg12Object, ICloneable
	{
		public short horizontal_size_value;
		public short vertical_size_value;
		public short aspect_ratio_information;
		public short frame_rate_code;
		/// <summary>
		/// Stored in units of 400 bit/s; BitrateKbps and RecalculateBitrate both use that unit.
		/// </summary>
		public int bit_rate_value;
		public short vbv_buffer_size_value;
		public byte[] intra_quantizer_matrix = null;
		public byte[] non_intra_quantizer_matrix = null;
		public bool sequence_extension_exist;
		public short profile_and_level_indication;
		public bool progressive_sequence;
		public short chroma_format;
		public bool low_delay;
		public long sde_adr;
		public byte[] sde_data = null;
		/// <summary>
		/// Counted by Mpeg2ObjectList.CreatePictureDecoderOrder. It stays 0 until that method runs,
		/// and RecalculateBitrate skips any sequence whose count is 0.
		/// </summary>
		public int pictures_in_sequence;

		public Sequence()
		{
		}

		/// <summary>
		/// Reads three bits (mask 0x0e) of sde_data byte 4. Without display extension data it
		/// returns 0, which VideoFormat treats as not set.
		/// </summary>
		public short video_format
		{
			get
			{
				return sde_data == null ? (short)0 : (short)((sde_data[4] & 0x0e) >> 1);
			}
		}

		/// <summary>
		/// Returns 1 when there is no extension data or when bit 0 of byte 4 is clear. Otherwise
		/// the value is taken from byte 7.
		/// </summary>
		public short matrix_coefficients
		{
			get
			{
				return sde_data == null || (sde_data[4] & 0x01) == 0 ? (short)1 : sde_data[7];
			}
		}

		/// <summary>
		/// Uses the coded video_format when a sequence extension was seen and the value is nonzero.
		/// Otherwise it guesses from frame_rate_code: codes 0, 3 and 6 (the last two are the 25 and
		/// 50 fps entries of MpegFrameRate) give 1, and every other code gives 2.
		/// </summary>
		public short VideoFormat
		{
			get
			{
				if (sequence_extension_exist && this.video_format > 0)
					return this.video_format;

				switch (frame_rate_code)
				{
					case 0: case 3: case 6:
						return 1;

					default:
						return 2;
				}
			}
		}

		/// <summary>
		/// Converts 400 bit/s units to kbit/s. For example, bit_rate_value 15000 gives 15000 * 2 /
		/// 5 = 6000 kbps.
		/// </summary>
		public decimal BitrateKbps
		{
			get
			{
				return (decimal)(this.bit_rate_value * 2)/5m;
			}
		}

		/// <summary>
		/// Only the address and the aspect ratio code go into the XML index. Other fields keep
		/// their defaults after loading until the header is parsed from the file.
		/// </summary>
		internal override void Serialize(XmlTextWriter xtw)
		{
			xtw.WriteStartElement("Seq");
			base.Serialize(xtw);
			xtw.WriteAttributeString("ratio", aspect_ratio_information.ToString());
			xtw.WriteEndElement();
		}

		internal override void Deserialize(XmlTextReader xtr)
		{
			base.Deserialize(xtr);
			this.aspect_ratio_information = short.Parse(xtr.GetAttribute("ratio"));
		}

	}


	/// <summary>
	/// SequenceEnd
	/// </summary>
	public class SequenceEnd: Mpeg12Object
	{
		public SequenceEnd()
		{
		}

		/// <summary>
		/// A sequence end has no payload; only its address is used, for example as the end point of
		/// the last sequence in RecalculateBitrate.
		/// </summary>
		protected override void InternalParse(InputBuffer inBuf)
		{
		}

		internal override void Serialize(XmlTextWriter xtw)
		{
			xtw.WriteStartElement("SeqEnd");
			base.Serialize(xtw);
			xtw.WriteEndElement();
		}

	}


	/// <summary>
	/// Picture
	/// </summary>
	public class Picture: Mpeg12Object, IComparable
	{
		public short temporal_reference;
		public short picture_coding_type;
		public int vbv_delay;
		public short intra_dc_precision;
		/// <summary>
		/// 3 means a frame picture, and the value stays 3 when no picture coding extension follows,
		/// as in MPEG-1 streams. Values 1 and 2 mark single fields.
		/// </summary>
		public short picture_structure = 3;
		public bool top_field_first;
		public bool repeat_first_field;
		public bool progressive_frame;
		/// <summary>
		/// Display position across the whole stream, set by CreatePictureDecoderOrder from the GOP
		/// offset plus temporal_reference.
		/// </summary>
		public int abs_picture_number;
		/// <summary>
		/// The second field of a field-coded pair. Mpeg2ObjectList.Add attaches it here instead of
		/// storing it in the list.
		/// </summary>
		public Picture second_field = null;

		public Picture()
		{
		}

		public string PictureType
		{
			get
			{
				switch ((FrameType)picture_coding_type)
				{
					case FrameType.I:
						return "I";

					case FrameType.P:
						return "P";

					case FrameType.B:
						return "B";

					default:
						return "?";
				}
			}
		}

		#region IComparable Members

		/// <summary>
		/// Orders pictures by abs_picture_number. obj must be a Picture, or the cast throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			return abs_picture_number.CompareTo(((Picture)obj).abs_picture_number);
		}

		#endregion

		protected override void InternalParse(InputBuffer inBuf)
		{
			// Five bytes are allocated so the later read of the picture coding extension can reuse
			// this buffer.
			byte[] data = new byte[5];
			inBuf.Read(data, 0, 4);

			// picture_coding_type is 3 bits of data[1]. temporal_reference is 10 bits: all of
			// data[0] plus the top 2 bits of data[1]. vbv_delay is 16 bits spread over the
			// remaining bits. Example: data[0] = 0x01 and data[1] = 0x48 give temporal_reference 4
			// + 1 = 5 and coding type 0x08 >> 3 = 1.
			picture_coding_type = (short)((data[1] & 0x38) >> 3);
			temporal_reference = (short)((data[0] << 2) + ((data[1] & 0xc0) >> 6));
			vbv_delay = ((data[1] & 0x07) << 13) + (data[2] << 5) + ((data[3] & 0xf8) >> 3);

			// Only a picture coding extension directly after the header is used. Its byte 2 holds
			// intra_dc_precision and picture_structure, and bytes 3 and 4 hold the field flags.
			if (Mpeg12Video.NextStartCode(inBuf))
			{
				if (inBuf.ReadByte() == Mpeg12VideoConst.ExtensionStartCode)
				{
					inBuf.Read(data, 0, 5);
					if (((data[0] & 0xf0) >> 4) == Mpeg12VideoConst.PictureCodingExtensionID)
					{
						intra_dc_precision = (short)((data[2] & 0x0c) >> 2);
						picture_structure = (short)(data[2] & 0x03);
						top_field_first = ((data[3] & 0x80) != 0);
						repeat_first_field = ((data[3] & 0x02) != 0);
						progressive_frame = ((data[4] & 0x80) != 0);
					}
					else
						inBuf.Seek(-4, SeekOrigin.Current);
				}
			}
		}

		/// <summary>
		/// A memberwise copy would share second_field with the original, so the clone starts
		/// without a paired field.
		/// </summary>
		public override object Clone()
		{
			Picture retval = (Picture)base.Clone();
			retval.second_field = null;
			return retval;
		}

		/// <summary>
		/// A field pair is written as two consecutive Pic elements. On loading, Add merges the
		/// second back into the first because the first's struct value is not 3.
		/// </summary>
		internal override void Serialize(XmlTextWriter xtw)
		{
			xtw.WriteStartElement("Pic");
			base.Serialize(xtw);
			xtw.WriteAttributeString("tempRef",temporal_reference.ToString());
			xtw.WriteAttributeString("type", picture_coding_type.ToString());
			if (picture_structure != 3)
				xtw.WriteAttributeString("struct", picture_structure.ToString());
			xtw.WriteEndElement();
			if (second_field != null)
			{
				second_field.Serialize(xtw);
			}
		}

		/// <summary>
		/// A missing struct attribute keeps the default 3.
		/// </summary>
		internal override void Deserialize(XmlTextReader xtr)
		{
			base.Deserialize(xtr);
			this.temporal_reference = short.Parse(xtr.GetAttribute("tempRef"));
			this.picture_coding_type = short.Parse(xtr.GetAttribute("type"));
			string s = xtr.GetAttribute("struct");
			if (s != null)
				picture_structure = short.Parse(s);
		}
	}


	/// <summary>
	/// GOP
	/// </summary>
	public class GOP: Mpeg12Object
	{
		public TimeCode time_code;
		public bool closed_gop;
		public bool broken_link;
		public int pictures_in_gop;
		/// <summary>
		/// Set by Mpeg2ObjectList.Add when the entry added just before this GOP is a Sequence.
		/// </summary>
		public Sequence direct_sequence_header;

		public GOP()
		{
		}

		/// <summary>
		/// Unpacks the time code, made of a drop flag, 5-bit hours, 6-bit minutes, a marker, 6-bit
		/// seconds and 6-bit pictures, and then the closed_gop and broken_link bits. Masks and
		/// shifts are used because the fields cross byte boundaries.
		/// </summary>
		protected override void InternalParse(InputBuffer inBuf)
		{
			byte[] data = new byte[4];
			inBuf.Read(data, 0, 4);

			time_code = new TimeCode();
			time_code.drop_frame_flag = (data[0] >> 7) == 1;
			time_code.hours = (short)((data[0] & 0x7c) >> 2);
			time_code.minutes = (short)(((data[0] & 0x03) << 4) + ((data[1] & 0xf0) >> 4));
			time_code.marker_bit = ((data[1] & 0x08) >> 3) == 1;
			time_code.seconds = (short)(((data[1] & 0x07) << 3) + ((data[2] & 0xe0) >> 5));
			time_code.pictures = (short)(((data[2] & 0x1f) << 1) + ((data[3] & 0x80) >> 7));
			closed_gop = ((data[3] & 0x40) >> 6) == 1;
			broken_link = ((data[3] & 0x20) >> 5) == 1;
		}

		internal override void Serialize(XmlTextWriter xtw)
		{
			xtw.WriteStartElement("GOP");
			base.Serialize(xtw);
			xtw.WriteEndElement();
		}
	}


	/// <summary>
	/// List of MPEG2 video header
	/// </summary>
	public class Mpeg2ObjectList: ArrayList
	{
		/// <summary>
		/// Open must be called before the indexer or the Ensure methods parse anything, because
		/// they read headers through this buffer.
		/// </summary>
		private FileBuffer fbuf = null;
		/// <summary>
		/// Filled by CreatePictureDecoderOrder, which must run before PicturesCount, the
		/// PictureDecoderOrder methods or the frame-position methods are used.
		/// </summary>
		private ArrayList pictureDecoderOrder;
		private bool gopStructureOk;
		private bool eachGopHasSequenceHeader;

		public Mpeg2ObjectList()
			: base()
		{
		}

		/// <summary>
		/// Calling Open while a buffer is already open keeps the existing buffer.
		/// </summary>
		internal void Open(string filename)
		{
			if (fbuf == null)
				fbuf = new FileBuffer(filename);
		}

		internal void Close()
		{
			if (fbuf != null)
			{
				fbuf.Close();
				fbuf = null;
			}
		}

		/// <summary>
		/// Get MPEG2 header by index
		/// </summary>
		public virtual Mpeg12Object this[int index]
		{
			get
			{
                // Parsing seeks and reads on the shared fbuf, so the lock keeps callers from
                // interleaving on it. base[index] returns the entry without parsing it.
                lock (this)
                {
                    Mpeg12Object m2o = (Mpeg12Object)base[index];
                    m2o.Parse(fbuf, true);
                    return m2o;
                }
			}
		}

		internal void EnsureMpeg2Object(Mpeg12Object m2o)
		{
            lock (this)
            {
                m2o.Parse(fbuf, true);
            }
		}

		public void EnsureExtendedData(Mpeg12Object m2o)
		{
            lock (this)
            {
                m2o.EnsureExtendedData(fbuf);
            }
		}

		/// <summary>
		/// Searches forward from current for the next entry whose exact runtime type is t, or any
		/// entry when t is null. With getRaw the entry is returned unparsed. An object with
		/// ListIndex -1 gives index 0 and returns null.
		/// </summary>
		public Mpeg12Object GetNextMpeg2Object(Type t, Mpeg12Object current, bool getRaw)
		{
			int index = current.ListIndex + 1;
			if (index == 0)
				return null;

			if (t != null)
			{
				while (index < this.Count && (base[index].GetType() != t))
					++index;
			}

			if (index < this.Count)
			{
				if (getRaw)
					return (Mpeg12Object)base[index];
				else
					return (Mpeg12Object)this[index];
			}
			return null;
		}

		/// <summary>
		/// Backward counterpart of GetNextMpeg2Object; ListIndex -1 gives -2 and returns null.
		/// </summary>
		public Mpeg12Object GetPrevMpeg2Object(Type t, Mpeg12Object current, bool getRaw)
		{
			int index = current.ListIndex - 1;
			if (index == -2)
				return null;

			if (t != null)
			{
				while (index >= 0 && (base[index].GetType() != t))
					--index;
			}

			if (index >= 0)
			{
				if (getRaw)
					return (Mpeg12Object)base[index];
				else
					return (Mpeg12Object)this[index];
			}
			return null;
		}

		/// <summary>
		/// Returns the picture without parsing it, whereas PictureDecoderOrderSecure also parses it
		/// from the file.
		/// </summary>
		public Picture PictureDecoderOrder(int picNumber)
		{
			if (picNumber < 0 || picNumber >= PicturesCount)
				return null;

			return (Picture)pictureDecoderOrder[picNumber];
		}

        public Picture PictureDecoderOrderSecure(int picNumber)
        {
            if (picNumber < 0 || picNumber >= PicturesCount)
                return null;

            Picture retval = (Picture)pictureDecoderOrder[picNumber];
            EnsureMpeg2Object(retval);
            
            return retval;
        }

		/// <summary>
		/// offset is the number of pictures seen before the current GOP. With two GOPs whose
		/// temporal references are 2, 0, 1 each, the pictures get the numbers 2, 0, 1 and 5, 3, 4,
		/// and sorting puts them in that numeric order. Merged second fields are not list entries,
		/// so a field pair counts once.
		/// </summary>
		public void CreatePictureDecoderOrder()
		{
			int offset = 0;
			int tempRef = 0;
			pictureDecoderOrder = new ArrayList();
			GOP currentGOP = null;
			Sequence currentSeq = null;
			Picture pic;

			foreach (Mpeg12Object m2o in this)
			{
				if (m2o is Sequence)
				{
					currentSeq = m2o as Sequence;
					currentSeq.pictures_in_sequence = 0;
				}
				if (m2o is GOP)
				{
					offset = tempRef;
					currentGOP = m2o as GOP;
					currentGOP.pictures_in_gop = 0;
				}
				if ((pic = m2o as Picture) != null)
				{
					pic.abs_picture_number = offset + pic.temporal_reference;
					tempRef++;
					if (currentGOP != null)
						currentGOP.pictures_in_gop++;
					if (currentSeq != null)
						currentSeq.pictures_in_sequence++;

					pictureDecoderOrder.Add(pic);
				}
			}

			pictureDecoderOrder.Sort();

			// The sorted numbers must rise by exactly one at each step. At the first gap the
			// method returns, leaving eachGopHasSequenceHeader unchanged.
			gopStructureOk = true;
			if (pictureDecoderOrder.Count > 0)
			{
				int pos1 = ((Picture)pictureDecoderOrder[0]).abs_picture_number;
				for (int count = 1; count < pictureDecoderOrder.Count; count++)
				{
					Picture p2 = pictureDecoderOrder[count] as Picture;

					if (p2.abs_picture_number != pos1 + count)
					{
						gopStructureOk = false;
						return;
					}
				}
			}

			// True only if the list does not start with a GOP and every later GOP has a Sequence
			// directly before it.
			eachGopHasSequenceHeader = !(FirstObject is GOP);
			currentGOP = (GOP)GetNextMpeg2Object(typeof(GOP), FirstObject, true);
			while (currentGOP != null && eachGopHasSequenceHeader)
			{
				eachGopHasSequenceHeader = (currentGOP.direct_sequence_header != null);
				currentGOP = (GOP)GetNextMpeg2Object(typeof (GOP), currentGOP, true);
			}
		}

		public bool GOPStructureOk
		{
			get { return gopStructureOk; }
		}

		public bool EachGopHasSequenceHeader
		{
			get { return eachGopHasSequenceHeader; }
		}

		internal int PicturesCount
		{
			get { return pictureDecoderOrder.Count; }
		}

		/// <summary>
		/// Moves forward at least one picture, skipping those whose coding type number is greater
		/// than ft, but never past the last index. Example: with ft value 2 and types 3, 3, 2 after
		/// actual_pos, it stops at the third. Out-of-range positions are clamped to 0 or to the
		/// last index.
		/// </summary>
		internal int CalculateNextFramePos(int actual_pos, FrameType ft)
		{
			if (actual_pos >= PicturesCount - 1)
				return PicturesCount - 1;

			if (actual_pos < 0)
				return 0;

			actual_pos++;
			while (actual_pos < PicturesCount - 1 &&
						((Picture)pictureDecoderOrder[actual_pos]).picture_coding_type > (int)ft)
				actual_pos++;
			return actual_pos;
		}

		/// <summary>
		/// Stops at index 0 even when that picture does not match ft.
		/// </summary>
		internal int CalculatePrevFramePos(int actual_pos, FrameType ft)
		{
			if (actual_pos >= PicturesCount)
				return PicturesCount - 1;

			if (actual_pos <= 0)
				return 0;

			actual_pos--;
			while (actual_pos > 0 &&
						((Picture)pictureDecoderOrder[actual_pos]).picture_coding_type > (int)ft)
				actual_pos--;
			return actual_pos;
		}

		public Mpeg12Object FirstObject
		{
			get
			{
				if (base.Count <= 0)
					return null;
				else
					return base[0] as Mpeg12Object;
			}
		}

		public Mpeg12Object LastObject
		{
			get
			{
				if (base.Count <= 0)
					return null;
				else
					return base[base.Count - 1] as Mpeg12Object;
			}
		}

		/// <summary>
		/// Add a MPEG2-Object to internal list
		/// </summary>
		public int Add(Mpeg12Object m2o)
		{
			// A picture that follows a field picture (struct not 3) without a second field becomes
			// that field's second_field. It gets the same ListIndex and is not stored, and the
			// first field's index is returned.
			if (m2o is Picture && this.Count > 0)
			{
				// merging fields to one picture
				Picture last = base[this.Count - 1] as Picture;
				if (last != null && last.picture_structure != 3 && last.second_field == null)
				{
					last.second_field = (Picture)m2o;
					m2o.ListIndex = this.Count - 1;
					return this.Count - 1;
				}
				else	// no combining with last element
				{
					m2o.ListIndex = this.Count;
					return base.Add(m2o);
				}
			}
			if (m2o is GOP && this.Count > 0 && base[this.Count - 1] is Sequence)
			{
				// test for direct sequence before GOP
				((GOP)m2o).direct_sequence_header = (Sequence)base[this.Count - 1];
			}
			m2o.ListIndex = this.Count;
			return base.Add(m2o);
		}

		/// <summary>
		/// recalculates the bitrate of each sequence from its size and picture count
		/// </summary>
		public void RecalculateBitrate()
		{
			// Runs only when the list starts with a Sequence that has a sequence extension. The
			// first sequence's frame rate is then used for every sequence.
			Sequence seq = this.FirstObject as Sequence;
			if (seq == null)
				return;
			decimal framerate = Mpeg12VideoConst.MpegFrameRate[seq.frame_rate_code];
			if (seq != null && seq.sequence_extension_exist)
			{
				// Continues while BasicPacketStream.ManageLoop returns true, and ends once the
				// next header is a SequenceEnd rather than a Sequence.
				while (seq != null && BasicPacketStream.ManageLoop())
				{
					Mpeg12Object next = GetNextMpeg2Object(typeof(Sequence), seq, true);
					if (next == null)
						next = GetNextMpeg2Object(typeof(SequenceEnd), seq, true);
					if (seq.pictures_in_sequence != 0)
					{
						// The bytes up to the next Sequence or SequenceEnd, times the frame rate,
						// divided by the picture count, give bytes per second; dividing by 50
						// turns that into 400 bit/s units. Example: 1,000,000 bytes at 25 fps over
						// 50 pictures gives 1,000,000 * 25 / 2500 = 10000, shown by BitrateKbps as
						// 4000.
						seq.bit_rate_value = (int)((next.adress - seq.adress) * framerate / (seq.pictures_in_sequence * 50));
					}
					seq = next as Sequence;
				}
			}
		}

		public Sequence Sequence0
		{
			get
			{
				// Both lookups go through the parsing indexer, so the returned Sequence has been
				// parsed.
				Sequence seq = this[0] as Sequence;
				if (seq == null)
					seq = (Sequence)GetNextMpeg2Object(typeof(Sequence), this[0], false);
				return seq;
			}
		}

		/// <summary>
		/// Reads each entry through the parsing indexer, so every header is parsed from the file.
		/// The progress value is the entry's address divided by the last entry's address, a
		/// fraction up to 1 rather than a percentage.
		/// </summary>
		public void ReScanIndex(ref decimal percentageComplete)
		{
			percentageComplete = 0;
			decimal last = LastObject.adress;
			for (int i = 0; i < this.Count; i++)
			{
				percentageComplete = this[i].adress / last;
			}
		}
	}

	/// <summary>
	/// Index container class
	/// </summary>
	public class IndexContainer
	{
		/// <summary>
		/// Compared with the Version element of a cached XML index; any other value makes
		/// Deserialize reject the file.
		/// </summary>
		internal const string internalVersion = "1.61";

		public string Version = internalVersion;
		/// <summary>
		/// Cleared only when Deserialize loads an index from one of the cached formats.
		/// </summary>
		internal bool rescanNeeded = true;

		/// <summary>
		/// sorted list of all MPEG headers in stream
		/// </summary>
		public Mpeg2ObjectList IndexList = new Mpeg2ObjectList();

		public bool RescanNeeded
		{
			get { return rescanNeeded; }
		}

		/// <summary>
		/// Write current index to an XML file.
		/// </summary>
		/// <param name="filename">XML-filename</param>
		public void Serialize(string filename)
		{
			XmlTextWriter xtw = null;
			// On failure the writer is closed and any partly written file is deleted. The
			// exception is not passed on to the caller.
			try
			{
				xtw = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
				xtw.WriteStartDocument();
				xtw.WriteStartElement("IndexContainer", "http://www.zenrario.com");
				xtw.WriteElementString("Version", Version);
				// Each object writes its own element, and a Picture also writes its second field
				// right after it.
				foreach (Mpeg12Object item in this.IndexList)
				{
					item.Serialize(xtw);
				}
				xtw.WriteEndDocument();
				xtw.Close();
			}
			catch
			{
				if (xtw != null)
					xtw.Close();
				if (File.Exists(filename))
					File.Delete(filename);
			}
		}


		/// <summary>
		/// Read a cached index (XML or binary) and create an MPEG index from it.
		/// </summary>
		/// <param name="fileName">video filename</param>
		internal static CachedStoreResult Deserialize(string fileName, IProcessInformation pi, out IndexContainer result)
		{
			// First tries an XML index named after the video file plus ".info", used only if it is
			// not older than the video. Then it tries a binary index with the extension changed to
			// ".idd". The result reports which of the two was loaded, or none.
			result = null;

			string indexFileName;
			indexFileName = fileName + ".info";

			if (File.Exists(indexFileName) && File.GetLastWriteTime(fileName) <= File.GetLastWriteTime(indexFileName))
			{
				try
				{
					using (FileStream fs = File.Open(indexFileName, FileMode.Open))
					{
						pi.ProgressDescription = "~READING_VIDEO_INDEX";
						pi.PercentageComplete = 0;

						result = new IndexContainer();

						XmlTextReader xtr = new XmlTextReader(fs);
						// With the resolver set to null, the reader resolves no external
						// resources.
						xtr.XmlResolver = null;
						xtr.Read();
						if (xtr.NodeType == XmlNodeType.XmlDeclaration)
							xtr.MoveToContent();

						string s;
						// The root must be IndexContainer with one of two accepted namespace
						// values, followed by a Version element equal to internalVersion. Any
						// mismatch returns none.
						if (xtr.Name == "IndexContainer")
						{
							s = xtr.GetAttribute("xmlns");
							if (s != "http://www.legacyindex.example" && s != "http://www.zenrario.com")
								return CachedStoreResult.none;
						}
						else
							return CachedStoreResult.none;

						xtr.Read();

						if (xtr.Name != "Version")
							return CachedStoreResult.none;
					
						result.Version = xtr.ReadElementString();
						if (result.Version != internalVersion)
							return CachedStoreResult.none;

						// ReadElementString leaves the reader on the node after Version, so the
						// loop starts there. An element name outside the switch leaves mi null,
						// the call throws and the catch returns none. Adding through IndexList.Add
						// merges field pairs again and links GOPs to the sequences before them.
						do
						{
							if (xtr.NodeType == XmlNodeType.Element)
							{
								pi.PercentageComplete = 100 * fs.Position / fs.Length;
								Mpeg12Object mi = null;
								switch (xtr.Name)
								{
									case "Seq":
										mi = new Sequence();
										break;
									case "GOP":
										mi = new GOP();
										break;
									case "Pic":
										mi = new Picture();
										break;
									case "SeqEnd":
										mi = new SequenceEnd();
										break;
								}
								mi.Deserialize(xtr);
								result.IndexList.Add(mi);
							}
						}
						while (xtr.Read());

						if (result.Version == internalVersion)
							result.rescanNeeded = false;

						return CachedStoreResult.info;
					}
				}
				catch
				{
					return CachedStoreResult.none;
				}
				finally
				{
					// Runs on every exit from the XML branch, including the early returns.
					pi.ProgressDescription = "~POP_MESSAGE";
				}
			}

			indexFileName = Path.ChangeExtension(fileName, ".idd");
			if (File.Exists(indexFileName))
			{
				try
				{
					using (FileStream fs = File.OpenRead(indexFileName))
					{
						pi.ProgressDescription = "~READING_VIDEO_INDEX";
						pi.PercentageComplete = 0;

						// Each record is a code byte and an 8-byte position; picture records add a
						// 2-byte temporal reference and a 1-byte coding type, 12 bytes in all.
						// Records with any other code use 9 bytes and are skipped. The loop ends
						// at the SequenceEnd record, whose position becomes the address of the
						// final SequenceEnd.
						BinaryReader br = new BinaryReader(fs);
						byte[] version = br.ReadBytes(4);
						// The file must begin with this fixed 4-byte header.
						if (version[0] != 0x69 || version[1] != 0x64 || version[2] != 0x64 || version[3] != 0x02)
							return CachedStoreResult.none;

						result = new IndexContainer();

						byte current;
						long pos;
						do
						{
							pi.PercentageComplete = 100 * br.BaseStream.Position / br.BaseStream.Length;

							current = br.ReadByte();
							pos = br.ReadInt64();

							switch (current)
							{
								case Mpeg12VideoConst.SequenceStartCode:
									Sequence seq = new Sequence();
									seq.adress = pos;
									result.IndexList.Add(seq);
									break;
								case Mpeg12VideoConst.GroupStartCode:
									GOP gop = new GOP();
									gop.adress = pos;
									result.IndexList.Add(gop);
									break;
								case Mpeg12VideoConst.PictureStartCode:
									short temporal_reference = br.ReadInt16();
									byte picture_coding_type = br.ReadByte();
									Picture pict = new Picture();
									pict.adress = pos;
									pict.temporal_reference = temporal_reference;
									pict.picture_coding_type = picture_coding_type;
									result.IndexList.Add(pict);
									break;
							}
						}
						while (current != Mpeg12VideoConst.SequenceEndCode);
						SequenceEnd sqEnd = new SequenceEnd();
						sqEnd.adress = pos;
						result.IndexList.Add(sqEnd);
						result.rescanNeeded = false;
						return CachedStoreResult.idd;
					}
				}
				catch { }
			}
			// Reached when neither cached file is usable or the binary read throws, for example
			// when the file ends before a SequenceEnd record.
			return CachedStoreResult.none;
		}
	}
}
