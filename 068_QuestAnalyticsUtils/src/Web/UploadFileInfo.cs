/*
 * Holds the bytes, header lines and content type of one uploaded file, and writes the bytes to
 * disk on Save.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Analytics.Utils.Web
{
        public class UploadFileInfo
        {
            string _fileName;
            public string FileName
            {
                get { return _fileName; }
                set
                {

                    _fileName = value;
                }

            }
          

            public List<String> Headers
            {
                get { return _headers; }
                set
                {
                    _headers = value;
                }

            }
            public string ContentType
            {
                get { return _content_Type; }
                set
                {
                    _content_Type = value;
                }

            }

           


            List<byte> _data = new List<byte>();
            List<String> _headers = new List<string>();
            string _content_Type = string.Empty;
            /// <summary>
            /// The given lists are kept by reference, so later changes by the caller show up here.
            /// FileName is not set.
            /// </summary>
            public UploadFileInfo(List<byte> data, List<string> headers, string ContentType)
            {
                _data = data;
                _headers = headers;
                this.ContentType = ContentType;
            }
            /// <summary>
            /// Writes only the raw bytes, creating the file or replacing an existing one; headers
            /// and content type are not written.
            /// </summary>
            public void Save(string FilePath)
            {
                File.WriteAllBytes(FilePath, _data.ToArray());
            }

        }
    
   
}
