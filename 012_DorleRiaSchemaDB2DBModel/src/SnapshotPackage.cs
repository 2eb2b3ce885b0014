/*
 * Stores named binary or text parts in a System.IO.Packaging zip package at a file path, either
 * opening an existing package for reading or creating a new one for writing. Part streams are
 * opened lazily through GetStream and cached by name, so asking for the same part again returns
 * the same stream. The stream cache also serves as the lock shared by part enumeration, deletion,
 * stream creation and every read on a read-mode stream. Dispose closes the cached streams before
 * closing the package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel {
    public class SnapshotPackage : ISnapshotPackage, IDisposable {
        private const string Octet = "application/octet-stream";
        private readonly bool _forRead;
        private readonly Package _package;
        private readonly string _path;
        /// <summary>
        /// Maps a part name to its open stream. Only non-null streams are ever added.
        /// </summary>
        private readonly Dictionary<string, Stream> _streams = new Dictionary<string, Stream>();

        /// <summary>Opens an existing snapshot for reading, or starts a new one.</summary>
        public SnapshotPackage(string path) : this(path, File.Exists(path)) {
        }

        /// <summary>
        /// When toRead is false, FileMode.Create replaces any existing file at the path. The
        /// missing directory is created first so that Package.Open can create the file.
        /// </summary>
        public SnapshotPackage(string path, bool toRead) {
            _path = path;
            _forRead = toRead;
            FileInfo fileInfo = new FileInfo(path);
            if (!Directory.Exists(fileInfo.DirectoryName)) {
                Directory.CreateDirectory(fileInfo.DirectoryName);
            }

            _package = Package.Open(path, toRead ? FileMode.Open : FileMode.Create);
        }

        public List<string> Parts {
            get {
                lock (_streams) {
                    // Returns part URIs as written, for example "/tables/a", which matches the
                    // names the cache and Delete use.
                    return _package.GetParts().Select(p => p.Uri.OriginalString).ToList();
                }
            }
        }

        public bool ForRead {
            get { return _forRead; }
        }

        public bool Reloading { get; set; }

        public string Path {
            get { return _path; }
        }

        /// <summary>
        /// In write mode this creates the part. In read mode it yields null when the part does not
        /// exist.
        /// </summary>
        public Stream this[string part] {
            get { return GetStream(part, !_forRead); }
        }


        /// <summary>
        /// Wraps read-mode part streams so that each Read and Write holds the package lock. Seek,
        /// Position and the other members pass straight through without locking.
        /// </summary>
        private class LockedStream : Stream {
            private readonly object _oLock;
            private readonly Stream _stream;

            public LockedStream(Stream stream, object oLock) {
                _stream = stream;
                _oLock = oLock;
            }


            public override void Flush() {
                _stream.Flush();
            }

            public override long Seek(long offset, SeekOrigin origin) {
                return _stream.Seek(offset, origin);
            }

            public override void SetLength(long value) {
                _stream.SetLength(value);
            }

            public override int Read(byte[] buffer, int offset, int count) {
                // Locking on the shared dictionary serialises reads across all parts with
                // GetStream, Parts and Delete on the same package.
                lock (_oLock) {
                    return _stream.Read(buffer, offset, count);
                }
            }

            public override void Write(byte[] buffer, int offset, int count) {
                lock (_oLock) {
                    _stream.Write(buffer, offset, count);
                }
            }

            public override bool CanRead {
                get { return _stream.CanRead; }
            }

            public override bool CanSeek {
                get { return _stream.CanSeek; }
            }

            public override bool CanWrite {
                get { return _stream.CanWrite; }
            }

            public override long Length {
                get { return _stream.Length; }
            }

            public override long Position {
                get { return _stream.Position; }
                set { _stream.Position = value; }
            }

            public override void Close() {
                // Closing when stream is locked is bug, don't close it
                base.Close();
            }

            protected override void Dispose(bool disposing) {
                // Closing when stream is locked is bug, don't close it
                base.Dispose(disposing);
            }
        }


        /// <summary>
        /// A cached stream is returned as is, whatever toWrite is. Otherwise write mode creates a
        /// new Normal-compressed part, and read mode opens the part only if it exists.
        /// </summary>
        private Stream GetStream(string name, bool toWrite) {
            lock (_streams) {
                if (_streams.ContainsKey(name)) {
                    if (toWrite && _streams[name] == null) {
                        _streams.Remove(name);
                    } else {
                        return _streams[name];
                    }
                }

                var packageUri = new Uri(name, UriKind.Relative);
                PackagePart part = toWrite
                    ? _package.CreatePart(packageUri, Octet, CompressionOption.Normal)
                    : (_package.PartExists(packageUri) ? _package.GetPart(packageUri) : null);
                Stream stream = part == null ? null : part.GetStream(toWrite ? FileMode.Create : FileMode.Open);
                // Only read streams get the lock wrapper. Write streams are returned raw.
                if (!toWrite && stream != null) {
                    stream = new LockedStream(stream, _streams);
                }

                // A missing part is not cached, so a later call for it checks the package again.
                if (stream != null) {
                    _streams.Add(name, stream);
                }

                return stream;
            }
        }

        /// <summary>
        /// This closes every stream still cached before closing the package.
        /// </summary>
        public void Dispose() {
            foreach (var s in _streams.Values) {
                s.Close();
            }

            _package.Close();
        }

        /// <summary>Writes the text as the part's content (UTF-8).</summary>
        public void Write(string part, string text) {
            // The writer is flushed but not disposed, so the part stream stays open and cached for
            // later writes.
            var writer = new StreamWriter(this[part], Encoding.UTF8);
            writer.Write(text ?? string.Empty);
            writer.Flush();
        }

        /// <summary>
        /// Matches by case-insensitive prefix, so Delete("/tables/") removes both "/tables/a" and
        /// "/TABLES/b". Evicting the cache entry lets a later GetStream create the part again.
        /// </summary>
        public void Delete(string parts) {
            lock (_streams) {
                foreach (var part in _package.GetParts().ToList()) {
                    if (part.Uri.OriginalString.StartsWith(parts, StringComparison.OrdinalIgnoreCase)) {
                        _streams.Remove(part.Uri.OriginalString);
                        _package.DeletePart(part.Uri);
                    }
                }
            }
        }

        public void Write(string name, object o) {
            // This always opens the part in write mode, so it goes through the same cache as the
            // indexer.
            var bw = new BinaryWriter(GetStream(name, true), Encoding.UTF8);
            bw.Write(o);
        }
    }
}
