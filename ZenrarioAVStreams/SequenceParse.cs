using System.IO;

namespace Zenrario.AVStreams
{
	public partial class Sequence
	{
		/// <summary>
		/// Reads the sequence header and the extensions and user data that follow it, and leaves
		/// the buffer at the next other start code.
		/// </summary>
		protected override void InternalParse(InputBuffer inBuf)
		{
			byte[] data = new byte[8];
			inBuf.Read(data, 0, 8);
			horizontal_size_value = (short)((data[0] << 4) + (data[1] >> 4));
			vertical_size_value = (short)(((data[1] & 0x0f) << 8) + data[2]);
			aspect_ratio_information = (short)(data[3] >> 4);
			frame_rate_code = (short)(data[3] & 0x0f);
			// 18 bits, the marker bit, then 10 bits of VBV size.
			bit_rate_value = (data[4] << 10) + (data[5] << 2) + (data[6] >> 6);
			vbv_buffer_size_value = (short)(((data[6] & 0x1f) << 5) + (data[7] >> 3));

			bool loadNonIntra = (data[7] & 0x01) != 0;
			if ((data[7] & 0x02) != 0)
			{
				// The intra matrix starts at the last bit of data[7], so each entry spans two bytes.
				byte[] matrix = new byte[64];
				inBuf.Read(matrix, 0, 64);
				intra_quantizer_matrix = new byte[64];
				byte last = data[7];
				for (int i = 0; i < 64; i++)
				{
					intra_quantizer_matrix[i] = (byte)((last << 7) | (matrix[i] >> 1));
					last = matrix[i];
				}
				loadNonIntra = (last & 0x01) != 0;
			}
			if (loadNonIntra)
			{
				non_intra_quantizer_matrix = new byte[64];
				inBuf.Read(non_intra_quantizer_matrix, 0, 64);
			}

			while (Mpeg12Video.NextStartCode(inBuf))
			{
				byte code = inBuf.Peek(0);
				if (code == Mpeg12VideoConst.ExtensionStartCode && (inBuf.Peek(1) >> 4) == Mpeg12VideoConst.SequenceExtensionID)
				{
					inBuf.ReadByte();
					inBuf.Read(data, 0, 6);
					sequence_extension_exist = true;
					profile_and_level_indication = (short)(((data[0] & 0x0f) << 4) + (data[1] >> 4));
					progressive_sequence = (data[1] & 0x08) != 0;
					chroma_format = (short)((data[1] & 0x06) >> 1);
					horizontal_size_value += (short)((((data[1] & 0x01) << 1) + (data[2] >> 7)) << 12);
					vertical_size_value += (short)(((data[2] & 0x60) >> 5) << 12);
					bit_rate_value += (((data[2] & 0x1f) << 7) + (data[3] >> 1)) << 18;
					low_delay = (data[5] & 0x80) != 0;
				}
				else if (code == Mpeg12VideoConst.ExtensionStartCode && (inBuf.Peek(1) >> 4) == Mpeg12VideoConst.SequenceDisplayExtensionID)
				{
					// Kept from its start code on: 8 bytes follow it with a colour description, 5
					// without.
					sde_adr = inBuf.Position - 3;
					sde_data = new byte[(inBuf.Peek(1) & 0x01) != 0 ? 12 : 9];
					sde_data[2] = 1;
					inBuf.Read(sde_data, 3, sde_data.Length - 3);
				}
				else if (code != Mpeg12VideoConst.ExtensionStartCode && code != Mpeg12VideoConst.UserDataStartCode)
				{
					inBuf.Seek(-3, SeekOrigin.Current);
					break;
				}
			}
		}
	}
}
