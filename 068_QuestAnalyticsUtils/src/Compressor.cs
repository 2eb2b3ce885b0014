namespace Quest.Analytics.Utils
{
        using System;
        using System.IO;
        using System.IO.Compression;

        
        /// <description>This class is used to compress/decompress byte arrays with GZip</description>
        public static  class Compressor
        {
            
            /// <description>This method compresses a buffer/byte array with GZip. The compressed bytes are prefixed with 4 bytes holding the uncompressed length.</description>
            /// <param name="buffer">Byte array</param>
            /// <returns>Byte array</returns>
            public static byte[] GZIPCompress(this byte[] buffer)
            {
                //Our main base memory stream that receives the compressed data
                MemoryStream BaseStream = new MemoryStream();
                
                //Sets up the GZip stream to compress into the base stream, leaving the base stream open
                GZipStream Zipper = new GZipStream(BaseStream, CompressionMode.Compress, true);
                
                //Writes the passed in buffer to the GZip stream
                Zipper.Write(buffer, 0, buffer.Length);
                //Close the stream, mainly to free up resources
                Zipper.Close();
                
                //Reset our position back to the beginning
                BaseStream.Position = 0;
                
                //Create a byte array to hold the GZip data
                byte[] RawGZippedData = new byte[BaseStream.Length];
                
                //Reads all of the compressed data
                BaseStream.Read(RawGZippedData, 0, RawGZippedData.Length);
               
                //Array of bytes that contains a size marker before the rest of the data... so we know how much to decompress
                byte[] GZIPBytes = new byte[RawGZippedData.Length + 4];
               
                //Copy our compressed data to the GZIP Bytes array, starting at byte 4...
                Buffer.BlockCopy(RawGZippedData, 0, GZIPBytes, 4, RawGZippedData.Length);
                //Copies the uncompressed length into the first 4 bytes as the size marker
                Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, GZIPBytes, 0, 4);
                // Layout is a 4-byte uncompressed length in BitConverter byte order, followed by
                // the GZip stream. Example: a 1000-byte input that compresses to 60 bytes returns
                // 64 bytes. GZIPDecompress reads the same prefix, so both sides must keep this
                // layout and run with the same byte order.
                return GZIPBytes;
            }
                   
            
            /// <description>This is a very specific method for dealing with compressed data that is prefixed with a 4 byte size marker, as written by GZIPCompress. We read the "size" marker, skip those bytes and then decompress our stream and return it!</description>
            /// <param name="gzBuffer">Byte Array</param>
            /// <returns>Byte array</returns>
            /// <see cref="Compressor.GZIPCompress"/>
            public static byte[] GZIPDecompress(this byte[] gzBuffer)
            { 
               
                //Create base memory stream to expand our GZip bytes to
                MemoryStream BaseStream = new MemoryStream();
                //Read in Int32 from bytes 0-3, this holds the uncompressed size
                int DataRealSize = BitConverter.ToInt32(gzBuffer, 0);
                //Write out our GZip bytes up to the rest of the data, skipping 4 bytes, writing out to here
                BaseStream.Write(gzBuffer, 4, gzBuffer.Length - 4);
                //Create out byte array, size specified by read in "size" marker
                byte[] RawData = new byte[DataRealSize];
                //Reset our stream MemoryStream to the beginning
                BaseStream.Position = 0;

                //Create our GZip Stream specified to decompress, passing in our base stream
                GZipStream UnZipper = new GZipStream(BaseStream, CompressionMode.Decompress);
                //Read in all of the data to our new Byte array
                int offset = 0;
                int read;
                // Read may return fewer bytes than asked for, so this keeps reading until the
                // buffer is full or the stream ends. If the stream holds less than the size marker
                // says, the remaining bytes stay zero. If it holds more, the extra is never read.
                while (offset < RawData.Length && (read = UnZipper.Read(RawData, offset, RawData.Length - offset)) > 0)
                {
                    // Advancing by the bytes actually read keeps the next Read writing after the
                    // data already received.
                    offset += read;
                }
                //Return our decompressed array
                return RawData;
        }
    }
}
