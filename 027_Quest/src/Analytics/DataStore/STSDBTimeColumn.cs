/*
 * Stores a time column as two STSdb4 tables. One maps sequential long keys to distinct nullable
 * times (the dimension table); the other maps each time to its row ids, packed as 4-byte UInt32
 * values (the fmr table). Open(Write) loads the stored times into a list buffer; LoadValue,
 * AddDimValue and CopyFrom then add times to that list, and row ids to a sorted per-time buffer of
 * streams and to a row-to-number map. CommitTransaction moves large in-memory id streams to spill
 * files, and Close either merges both buffers into the tables or, without commit, discards them.
 * Times are also handled as numbers: the digits of their smart-key string.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;

using STSdb4;
using STSdb4.Database;
using STSdb4.Data;
using STSdb4.Storage;
using STSdb4.WaterfallTree;

using Quest.Analytics.DataStore.StringExtension;
using Quest.Analytics.Utils;
using Quest.Analytics.DataStore.Columns;
using Quest.Analytics.StringResources;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Configuration;

using XT = STSdb4.Database.IXTable;


namespace Quest.Analytics.DataStore
	{
		public partial class STSDBTimeColumn : STSDBColumn
		{
			/// <summary>
			/// Distinct times of the dimension: loaded from the dim table by Open(Write) and grown
			/// by LoadValue and AddDimValue. Close writes only the ones not yet stored. Membership
			/// checks are linear List.Contains scans.
			/// </summary>
			public List<Nullable<DateTime>> t_dimbykey_buffer = null;
			
			/// <summary>
			/// Row ids per time, held as a MemoryStream or FileStream of packed 4-byte ids, or as a
			/// value convertible to UInt32 for a single row. Null means the column is not open for
			/// writing.
			/// </summary>
			public SortedDictionary<KeyNullableDateTime, Object> t_Datetime_fmrbykey_buffer;

			/// <summary>
			/// Next key to assign in the dim table; Close raises it past the largest stored key
			/// before inserting.
			/// </summary>
			private long NextDimKey;
			/// <summary>
			/// Each value gets a fresh sequential key. The cancel flag is checked after every
			/// write, so rows written before a cancellation stay in the table.
			/// </summary>
			public void InsertDimData(IEnumerable<Nullable<DateTime> >data)
			{  
				ITable<long, Nullable<DateTime> > dimTable = DimStorageEngine.OpenXTable<long, Nullable<DateTime> >(dimTableName);

				foreach (Nullable<DateTime> value in data)
				{
					dimTable[NextDimKey++] = value;
					if (IMDBFact.CancelDataLoad)
					{
						throw new Exception("Refresh process cancelled by user");
					}
				}
			}
			
			

			public override void CreateFmrtable()
			{
				ITable<Nullable<DateTime>, byte[]> FmrRows = FmrStorageEngine.OpenXTable<Nullable<DateTime>, byte[]>(this.fmrTableName);
				
				// The comparer is set only when the descriptor has none, so an existing table
				// keeps the comparer it already has.
				if (FmrRows.Descriptor.KeyComparer == null) FmrRows.Descriptor.KeyComparer = new NullableDataComparer<DateTime>();
				

			}


			public override void Close(bool commitBuffers)
			{
				if (this.t_dimbykey_buffer != null)
				{
					// Reads the stored pairs once for both the key maximum and the value set; e.g.
					// stored keys 0..4 with NextDimKey 0 move NextDimKey to 5, so new entries
					// never overwrite old ones.
					List<KeyValuePair<long, Nullable<DateTime>>> stored = GetDimData().ToList();
					if (stored.Count > 0)
						NextDimKey = Math.Max(NextDimKey, stored.Max(kv => kv.Key) + 1);
					HashSet<Nullable<DateTime>> storedValues = new HashSet<Nullable<DateTime>>(stored.Select(kv => kv.Value));
					// Only buffered times not already in the table are inserted, so a reload
					// followed by Close does not duplicate dimension values.
					List<Nullable<DateTime> > tmp = t_dimbykey_buffer.Where(v => !storedValues.Contains(v)).ToList();
					t_dimbykey_buffer.Clear();
					// The buffer is dropped before inserting, so a cancellation thrown by
					// InsertDimData still leaves the column without a dim buffer.
					this.t_dimbykey_buffer = null;

					this.InsertDimData(tmp);
					tmp.Clear();
				}

				CloseFMR(commitBuffers);
			}

			private void CloseFMR(bool commitBuffers)
			{

				if (t_Datetime_fmrbykey_buffer != null)
				{
					if (commitBuffers)
					{
						ITable<Nullable<DateTime>, byte[]> tableby_dmKey = FmrStorageEngine.OpenXTable<Nullable<DateTime>, byte[]>(this.fmrTableName);
						try
						{
							// Iterates a snapshot so the live buffer can be cleared before the
							// table writes begin.
							SortedDictionary<KeyNullableDateTime, object> temp_fmrbyKey_buffer = new SortedDictionary<KeyNullableDateTime, object>(t_Datetime_fmrbykey_buffer);
							t_Datetime_fmrbykey_buffer.Clear();

							foreach (KeyValuePair<KeyNullableDateTime, object> kvp in temp_fmrbyKey_buffer)
							{
								if (kvp.Value is Stream)
								{
									Stream tempMemoryStream = kvp.Value as Stream;
									// Rewinds the stream, because writers leave its position at
									// the end.
									tempMemoryStream.Position = 0;
									using (BinaryReader reader = new BinaryReader(tempMemoryStream))
									{
										byte[] rowIds = reader.ReadBytes((int)tempMemoryStream.Length);
										byte[] existingData = new byte[0];
										// Ids already stored for this time are kept and the new
										// ones appended after them; e.g. 8 stored bytes plus 4
										// buffered bytes give 12 bytes, three rows.
										if (tableby_dmKey.TryGet(kvp.Key.Value, out existingData))
										{
											existingData = existingData.append(rowIds);
											tableby_dmKey[kvp.Key.Value] = existingData;
										}
										else
											tableby_dmKey[kvp.Key.Value] = rowIds;
									}
									tempMemoryStream.Close();
									
									// FileStream entries are spill files made by CommitTransaction
									// and are deleted once their ids are in the table.
									if (kvp.Value is FileStream)
									{
										string tempfileName = (kvp.Value as FileStream).Name;
										File.Delete(string.Format(tempfileName, kvp.Key));
									}
									tempMemoryStream.Dispose();
								}
								else
								{
									// A non-stream value stands for one row id and is stored as
									// its bytes.
									tableby_dmKey[kvp.Key.Value] = Convert.ToUInt32(kvp.Value).GetBytes();
								}
							}

						}
						catch (Exception ex)
						{

							string exceptionMessage = ex.ToString();

							// On failure, entries still in the live buffer are written in
							// descending time order, replacing rather than appending stored ids,
							// and the exception is rethrown.
							var ordered = t_Datetime_fmrbykey_buffer.OrderByDescending(kv => kv.Key.Value);
							foreach (KeyValuePair<KeyNullableDateTime, object> kvp in ordered)
							{
								if (kvp.Value is Stream)
								{
									Stream tempMemoryStream = kvp.Value as Stream;

									using (BinaryReader reader = new BinaryReader(tempMemoryStream))
									{

										byte[] rowIds = reader.ReadBytes((int)tempMemoryStream.Length);

										tableby_dmKey[kvp.Key.Value] = rowIds;
									}
								}
								else
								{
									tableby_dmKey[kvp.Key.Value] = ((UInt32)kvp.Value).GetBytes();
								}

							}
							throw;

						}
					}
					else
					{
						//Rollback transaction
						foreach (KeyValuePair<KeyNullableDateTime, object> kvp in t_Datetime_fmrbykey_buffer)
						{

							// Without commit nothing reaches the table: every stream is closed and
							// spill files are deleted.
							if (kvp.Value is Stream)
							{
								Stream tempMemoryStream = kvp.Value as Stream;
								tempMemoryStream.Close();
								if (kvp.Value is FileStream)
								{
									string tempfileName = (kvp.Value as FileStream).Name;
									File.Delete(string.Format(tempfileName, kvp.Key));
								}
								tempMemoryStream.Dispose();
							}
						}
					}
					// The buffer is dropped in both paths, so later writes need Open(Write) again;
					// AddNewDimValue tests for exactly this null.
					t_Datetime_fmrbykey_buffer.Clear();
					t_Datetime_fmrbykey_buffer = null;
				}
			}

			public override void ClearKeyBuffer()
			{
				if (t_dimbykey_buffer != null)
				{
					t_dimbykey_buffer.Clear();
					t_dimbykey_buffer = null;
				}
			}

			public override void ClearFmrByKeyBuffer()
			{
				if (t_Datetime_fmrbykey_buffer != null)
				{
					t_Datetime_fmrbykey_buffer.Clear();
					t_Datetime_fmrbykey_buffer = null;
				}
			}

			/// <summary>
			/// Inverts the fmr table into a map from row id to numeric time. A row listed under two
			/// times ends up with the later one in key order, because the indexer overwrites.
			/// </summary>
			public override void LoadFmrByRowBuffer()
			{
				if (t_existing_fmrbyrow_buffer == null)
					t_existing_fmrbyrow_buffer = new Dictionary<UInt32, Nullable<double>>();
				else
					t_existing_fmrbyrow_buffer.Clear();

				foreach (var kvp in this.GetFmrData())
				{

					foreach (UInt32 rowValue in kvp.Value.ReadUInt32All())
					{
						var dt = kvp.Key;
						t_existing_fmrbyrow_buffer[rowValue] = this.ConvertToDouble(dt);
					}
				}
			}

			/// <summary>
			/// The numeric form is the smart-key string of the time read as an Int64; null stays
			/// null.
			/// </summary>
			public Nullable<double> ConvertToDouble(Nullable<DateTime> dt)
			{
				if (dt == null)
					return null;

				return Convert.ToInt64(((DateTime)dt).toTimeSmartKeyString());
			}

			/// <summary>
			/// Yields the fmr table in key order as plain pairs, and nothing when the table cannot
			/// be opened.
			/// </summary>
			private IEnumerable<KeyValuePair<Nullable<DateTime>, byte[]>> GetFmrData()
			{
				ITable<Nullable<DateTime>, byte[]> tableby_dmKey = FmrStorageEngine.OpenXTable<Nullable<DateTime>, byte[]>(this.fmrTableName);

				if (tableby_dmKey != null)
				{
					IEnumerator<KeyValuePair<Nullable<DateTime>, byte[]>> en = tableby_dmKey.Forward().GetEnumerator();
					while (en.MoveNext())
					{
						var o = new KeyValuePair<Nullable<DateTime>, byte[]>(en.Current.Key, en.Current.Value);
						yield return o;
					}
				}
			}

			public override IEnumerable<Nullable<double>> GetDimKeysInFmrTable()
			{
				// The fmr table is keyed by time, so its keys are given in the same numeric form
				// as ConvertToDouble.
				foreach (var kvp in this.GetFmrData())
					yield return this.ConvertToDouble(kvp.Key);
			}

			/// <summary>
			/// Reloads only when the buffer is missing or empty, so a filled buffer with unsaved
			/// values is kept.
			/// </summary>
			public override void CacheLoadKeyBuffer()
			{
				if (t_dimbykey_buffer == null || t_dimbykey_buffer.Count == 0)
					LoadKeyBuffer();
			}

			public override void CacheFmrByKeyBuffer()
			{
				if (t_Datetime_fmrbykey_buffer == null || t_Datetime_fmrbykey_buffer.Count == 0)
					LoadFmrByKeyBuffer();
			}

			/// <summary>
			/// Replaces the buffer with one MemoryStream per stored time holding its packed ids.
			/// Each stream is left positioned at its end, so LoadValueFmrByKey appends after the
			/// stored ids.
			/// </summary>
			public override void LoadFmrByKeyBuffer()
			{
				if (t_Datetime_fmrbykey_buffer == null)
					t_Datetime_fmrbykey_buffer = new SortedDictionary<KeyNullableDateTime, Object>(new KeyNullableDateTimeComparer());
				else
					t_Datetime_fmrbykey_buffer.Clear();


				foreach (var kvp in this.GetFmrData())
				{
					MemoryStream existingRowIds = new MemoryStream();
					existingRowIds.Write(kvp.Value, 0, kvp.Value.Length);
					t_Datetime_fmrbykey_buffer[new KeyNullableDateTime(kvp.Key)] = existingRowIds;
				}
			}

			/// <summary>
			/// Copies stored times in key order; the dim keys themselves are not kept.
			/// </summary>
			private void LoadKeyBuffer()
			{
				if (t_dimbykey_buffer == null)
					t_dimbykey_buffer = new List<Nullable<DateTime>>();
				else
					t_dimbykey_buffer.Clear();

				IEnumerable<KeyValuePair<long, Nullable<DateTime>>> kvps = GetDimData();


				foreach (KeyValuePair<long, Nullable<DateTime>> kvp in kvps)
					t_dimbykey_buffer.Add(kvp.Value);
			}

			public IEnumerable<KeyValuePair<long, Nullable<DateTime>>> GetDimData()
			{

				ITable<long, Nullable<DateTime>> dimTable = DimStorageEngine.OpenXTable<long, Nullable<DateTime>>(this.dimTableName);

				foreach (var kv in dimTable.Forward()) 
				{
					var o = new KeyValuePair<long, Nullable<DateTime>>(kv.Key, kv.Value);
					yield return o;
				}
			}

			/// <summary>
			/// Write mode starts with an empty fmr buffer and a dim buffer holding the stored
			/// times, so LoadValue skips times already present. Other modes leave both buffers
			/// null, and LoadValue or AddDimValue would then fail on the null buffer.
			/// </summary>
			public override void Open(OpenMode mode)
			{
				base.Open(mode);
				t_dimbykey_buffer = null;
				t_Datetime_fmrbykey_buffer = null;

				if (mode == OpenMode.Write)
				{
					//Dimension
					t_dimbykey_buffer = new List<Nullable<DateTime>>(DICTIONARY_BUFFER_INITIAL_CAPACITY);
					t_Datetime_fmrbykey_buffer = new SortedDictionary<KeyNullableDateTime, object>();

					LoadKeyBuffer();
				}
			}

			public override void CreateDimtable()
			{
				// Only opens the dim table by name; the handle is not kept.
				ITable<long, Nullable<DateTime>> dimTable = DimStorageEngine.OpenXTable<long, Nullable<DateTime>>(this.dimTableName);

			}

			/// <summary>
			/// A null value gives a null key; other values go through Convert.ToDateTime, which
			/// throws for text it cannot parse.
			/// </summary>
			public Nullable<DateTime> GetTimeSmartKey(object value)
			{
				Nullable<DateTime> ret;
				ret = null;
				if (value != null)
					ret = Convert.ToDateTime(value);

				return ret;
			}
			
			public Nullable<double> GetDoubleSmartKey(object value)
			{
				return this.ConvertToDouble(this.GetTimeSmartKey(value));
			}

			/// <summary>
			/// Any failure, including a null value whose ToString call throws, returns
			/// DateTime.MinValue.
			/// </summary>
			public DateTime GetDateTime(object value)
			{
				try
				{
					return DateTime.Parse(value.ToString());
				}
				catch { return DateTime.MinValue;}
			}
			

			/// <summary>
			/// Turns a stored number back into a time. The number's text is left-padded with zeros
			/// to at least six characters before parsing; e.g. 93015 becomes 093015.
			/// </summary>
			public Nullable<DateTime> GetDateTimeFromDimValue(Nullable<double> value)
			{
				if (value != null)
				{
					Nullable<DateTime> dt = ((Double)value).ToString().PadLeft(6, '0').DisplayTimeToDateTime();
					return dt;
				}
				else
					return null;
			}

			/// <summary>
			/// Each loaded value takes the next row key. Its time joins the dim buffer once, the
			/// row is recorded in both fmr buffers, and only then does the key advance.
			/// </summary>
			public override void LoadValue(object value)
			{
				base.LoadValue(value);

				Nullable<DateTime> dmKey = GetTimeSmartKey(value);

				if (!t_dimbykey_buffer.Contains(dmKey))
					t_dimbykey_buffer.Add(dmKey);
				LoadValueFmr(this.NextFmrRowKey, dmKey);

				NextFmrRowKey++;
			}

			/// <summary>
			/// Spill files are flushed. Memory streams holding at least BUFFER_ROW_LIMIT ids
			/// (length divided by 4 bytes per id) are collected first and moved afterwards, since
			/// the dictionary cannot change while it is being enumerated.
			/// </summary>
			public override void CommitTransaction()
			{
				LinkedList<Nullable<DateTime> > keyValuesToReset = new LinkedList<Nullable<DateTime> >();
				//Flush and reset temp files

				foreach (var kvp in t_Datetime_fmrbykey_buffer)
				{
					Stream t_bytes = kvp.Value as Stream;
					if (t_bytes != null)
					{
						if (kvp.Value is FileStream)
						{
							t_bytes.Flush();
						}
						else if (kvp.Value is MemoryStream && (t_bytes.Length / 4) >= BUFFER_ROW_LIMIT)
							keyValuesToReset.AddLast(kvp.Key.Value);

					}

				}
				foreach (var key in keyValuesToReset)
				{
					String fileName =this. FmrKeyValueRowBufferFileName(key);

					// OpenOrCreate followed by SetLength(0) empties any older spill file of the
					// same name before the ids are copied in.
					FileStream file = File.Open(fileName, FileMode.OpenOrCreate);
					file.SetLength(0);

					KeyNullableDateTime tempKey = new KeyNullableDateTime(key);
					// The entry is found with a linear scan using CompareTo rather than a
					// dictionary lookup.
					var keyValuePair = t_Datetime_fmrbykey_buffer.FirstOrDefault(kvp => kvp.Key.CompareTo(tempKey) == 0);
					MemoryStream oldMemoryStream = keyValuePair.Value as MemoryStream;
					oldMemoryStream.WriteTo(file);
					file.Flush();
					oldMemoryStream.Close();
					oldMemoryStream.Dispose();

					// The entry now holds the FileStream, positioned at its end, so later row ids
					// are appended to the file.
					t_Datetime_fmrbykey_buffer[keyValuePair.Key] = file;
				}
			}

			public override void RollbackTransaction()
			{
				base.RollbackTransaction();
			}

			public override void RenameTo(IMDBObject newObject)
			{
				base.RenameTo(newObject);
			}


			/// <summary>
			/// Unlike LoadValue, the caller chooses the row ids and NextFmrRowKey is not advanced.
			/// </summary>
			public override void AddDimValue(object value, IEnumerable<UInt32> rows)
			{
				Nullable<DateTime> dmKey = GetTimeSmartKey(value);
				if (!t_dimbykey_buffer.Contains(dmKey))
					t_dimbykey_buffer.Add(dmKey);

				foreach (UInt32 newRowKey in rows)
				{
					LoadValueFmr(newRowKey, dmKey);
				}
			}

			public override void AddNewDimValue(object value, IEnumerable<UInt32> rows)
			{
				// Opens for writing only when the fmr buffer is null, as it is after Close.
				if (t_Datetime_fmrbykey_buffer == null)
					this.Open(OpenMode.Write);

				AddDimValue(value, rows);
			}

			/// <summary>
			/// Returns the numeric form when the time is in the dim buffer, else -1. The buffer
			/// must already be loaded, e.g. by Open(Write) or CacheLoadKeyBuffer.
			/// </summary>
			public override Nullable<double> getKeyByDimValue(object value)
			{
				Nullable<DateTime> keyToLook = this.GetTimeSmartKey(value);

				if (t_dimbykey_buffer.Contains(keyToLook))
				{
					return this.ConvertToDouble(keyToLook);
				}

				return -1;
			}


			/// <summary>
			/// With related objects, rows are rebuilt through the write path so each keeps its id
			/// and the fmr table is filled anew; otherwise the source is passed to QuickCopy.
			/// </summary>
			public override void CopyFrom(IMDBObject oldCol)
			{
				STSDBTimeColumn tmpcol = oldCol as STSDBTimeColumn;

				IEnumerable<IMDBObject> relatedObjects = this.DataStore.RelatedRegisteredObjects(this);
				if (relatedObjects.Count() > 0)
				{
					tmpcol.CacheFmrByRowBuffer();
					// An empty source row buffer keeps the current last row key.
					if (tmpcol.t_existing_fmrbyrow_buffer.Any())
						this.LastFmrRowKey = tmpcol.t_existing_fmrbyrow_buffer.Max(kv => kv.Key);

					Register();
					this.Open(OpenMode.Write);

					try
					{
						this.StartTransaction();

						// Stored numbers are turned back into times and reloaded in dictionary
						// order; each row keeps its old id.
						foreach (KeyValuePair<UInt32, Nullable<double>> kvpt in tmpcol.t_existing_fmrbyrow_buffer)
						{
							// Stored numbers are turned back into times and reloaded in dictionary
							// order; each row keeps its old id.
							this.AddDimValue(this.GetDateTimeFromDimValue(kvpt.Value), new UInt32[] { kvpt.Key });
						}

						this.CommitTransaction();
						this.Close(true);

					}
					catch
					{
						// Any failure closes without commit, discarding the buffered rows, and
						// rethrows; the source row buffer is then left filled.
						this.Close(false);
						throw;
					}
					tmpcol.ClearFmrByRowBuffer();
				}
				else
				{
					Register();
					QuickCopy(tmpcol);
				}
			}

			/// <summary>
			/// Deletes dim entries whose numeric time is not among the fmr keys of any related
			/// object. With no related objects, nothing is removed.
			/// </summary>
			public override void RemoveOrphanDimKeys()
			{
				IEnumerable<IMDBObject> relatedObjects = this.DataStore.RelatedRegisteredObjects(this);
				if (relatedObjects.Count() > 0)
				{
					ITable<long, Nullable<DateTime> > tableby_dmKey = DimStorageEngine.OpenXTable<long, Nullable<DateTime> >(this.dimTableName);
					if (tableby_dmKey == null)
						return;

					HashSet<Nullable<double>> inUseDimKeys = new HashSet<Nullable<double>>();
					//Add existing dim keys
					foreach (IMDBObject rltdObject in relatedObjects)
					{
						inUseDimKeys.UnionWith(rltdObject.GetDimKeysInFmrTable());
					}
					//Remove unused dim keys
					var keysToRemove = from p in tableby_dmKey
									   where !inUseDimKeys.Contains(this.ConvertToDouble(p.Value))
									   select p.Key;
					// Keys are copied to a list first, so the table is not changed while the query
					// still enumerates it.
					foreach (long key in keysToRemove.ToList())
					{
						tableby_dmKey.Delete(key);
					}
				}
			}


			/// <summary>
			/// Records the row in both buffers. The by-row map uses Add, so a row id given twice
			/// throws.
			/// </summary>
			public void LoadValueFmr(UInt32 rowValue, Nullable<DateTime> dimKey)
			{
				LoadValueFmrByKey(rowValue, dimKey);
				if (t_existing_fmrbyrow_buffer == null)
					t_existing_fmrbyrow_buffer = new Dictionary<UInt32, Nullable<double>>();

				t_existing_fmrbyrow_buffer.Add(rowValue, ConvertToDouble(dimKey));
			}

			/// <summary>
			/// The first row for a time creates a 4-byte MemoryStream, and later rows append 4
			/// bytes. A non-stream value is treated as one UInt32 id and replaced by a stream
			/// holding it and the new id; e.g. 7 then 9 give 8 bytes.
			/// </summary>
			public void LoadValueFmrByKey(UInt32 rowValue, Nullable<DateTime> dimKey)
			{
				KeyNullableDateTime keyValue = new KeyNullableDateTime(dimKey);
				Object existingRowIds;
				bool b = t_Datetime_fmrbykey_buffer.TryGetValue(keyValue, out existingRowIds);

				if (b)
				{
					//Add
					byte[] val = BitConverter.GetBytes(rowValue);

					Object newValue = existingRowIds;
					Stream newValueStream = existingRowIds as Stream;
					if (newValueStream == null)
					{
						MemoryStream ms = new MemoryStream();

						byte[] rowIds = BitConverter.GetBytes(Convert.ToUInt32(newValue));
						ms.Write(rowIds, 0, rowIds.Length);
						ms.Write(val, 0, val.Length);

						this.t_Datetime_fmrbykey_buffer[keyValue] = ms;
					}
					else
					{
						newValueStream.Write(val, 0, val.Length);
					}
				}
				else
				{
					MemoryStream ms = new MemoryStream();

					byte[] rowIds = BitConverter.GetBytes(rowValue);
					ms.Write(rowIds, 0, rowIds.Length);
					this.t_Datetime_fmrbykey_buffer.Add(keyValue, ms);
				}
			}


			/// <summary>
			/// Unwraps the buffer keys; values are the same stream or number objects held by the
			/// buffer.
			/// </summary>
			public IEnumerable<KeyValuePair<Nullable<DateTime>, object>> GetKeys()
			{
				foreach (KeyValuePair<KeyNullableDateTime, object> okv in t_Datetime_fmrbykey_buffer)
					yield return new KeyValuePair<Nullable<DateTime>, object>(okv.Key.Value, okv.Value);
			}


			/// <summary>
			/// Scans every dim entry for null when the value is null, or for the chosen hour,
			/// minute or second; other date parts match only nulls. Convert.ToInt32(null) is 0, so
			/// a null value also matches zero. Each match has its fmr row ids collected and its
			/// entry deleted.
			/// </summary>
			public HashSet<UInt32> RemoveFMRRowsByDatePartValue(object value, DateOptionView datePart, int startOfYear)
			{
				HashSet<UInt32> res = new HashSet<UInt32>();
				ITable<long, Nullable<DateTime> > t8 = DimStorageEngine.OpenXTable<long, Nullable<DateTime> >(this.dimTableName);
				ITable<Nullable<DateTime>, byte[]> tableby_dmKey = FmrStorageEngine.OpenXTable<Nullable<DateTime>, byte[]>(this.fmrTableName);

				foreach (KeyValuePair<long, Nullable<DateTime> > keyValue in t8.Forward())
				{
					bool b = false;
					if (!keyValue.Value.HasValue && value == null)//check null value
						b = true;

					if (keyValue.Value.HasValue)
						switch (datePart)
						{
							case DateOptionView.Hour: b = keyValue.Value.Value.Hour == Convert.ToInt32(value); break;
							case DateOptionView.Minute: b = keyValue.Value.Value.Minute == Convert.ToInt32(value); break;
							case DateOptionView.Second: b = keyValue.Value.Value.Second == Convert.ToInt32(value); break;
						}

					if (b)
					{
						// Stops the scan once the fmr table is empty, since nothing more can be
						// removed.
						if ((tableby_dmKey).Count() == 0)
							break;
						if ((tableby_dmKey).Exists((Nullable<DateTime>)keyValue.Value))
						{
							byte[] rowIDs = tableby_dmKey[(Nullable<DateTime>)keyValue.Value];
							foreach (UInt32 i in rowIDs.ReadUInt32All())
								res.Add(i);

							tableby_dmKey.Delete(keyValue.Value);
						}
					}
				}
				return res;
			}

			/// <summary>
			/// Falls back to NullValue converted to double when the value cannot be converted.
			/// </summary>
			public double GetNumericValue(object value)
			{
				try
				{
					return Convert.ToDouble(value);
				}
				catch
				{
					return Convert.ToDouble(this.NullValue);
				}
			}

			/// <summary>
			/// Returns the removed row ids, or an empty set when the time has no entry. The dim
			/// table is not changed, and a null value throws at ToString.
			/// </summary>
			public override HashSet<UInt32> RemoveFMRRowsByDimValue(object value)
			{
				HashSet<UInt32> res = new HashSet<UInt32>();

				Nullable<DateTime> dmKey = DateTime.Parse(value.ToString());
				ITable<Nullable<DateTime>, byte[]> tableby_dmKey = FmrStorageEngine.OpenXTable<Nullable<DateTime>, byte[]>(this.fmrTableName);
				if (tableby_dmKey.Exists(dmKey))
				{
					byte[] rowIDs = tableby_dmKey[dmKey];
					foreach (UInt32 i in rowIDs.ReadUInt32All())
						res.Add(i);
					tableby_dmKey.Delete(dmKey);
				}
				return res;
			}

			/// <summary>
			/// Moves the given ids from the old time's entry to the new time's. The old entry keeps
			/// its other ids, and the moved ids go before any ids the new time already has; e.g.
			/// old {1,2,3} with {2} leaves {1,3}. Nothing changes when the old time has no entry.
			/// </summary>
			public override void EditDimValue(object oldValue, object newValue, HashSet<UInt32> rowIds)
			{

				Nullable<DateTime> oldDimValue = GetValue(oldValue);
				Nullable<DateTime> newDimValue  = GetValue(newValue);

				ITable<Nullable<DateTime>, byte[]> tableby_dmKey = FmrStorageEngine.OpenXTable<Nullable<DateTime>, byte[]>(this.fmrTableName);
				ITable<long, Nullable<DateTime> > t8 = DimStorageEngine.OpenXTable<long, Nullable<DateTime> >(this.dimTableName);

				// An empty dim table gets the new value under key 0.
				if (t8.AsEnumerable().Count() == 0)
					t8[0] = newDimValue;

				HashSet<UInt32> rowIdToKeep = new HashSet<UInt32>();
				if (tableby_dmKey.Exists(oldDimValue))
				{
					byte[] rowIDs = tableby_dmKey[oldDimValue];

					//get all existing rows excluding new ones
					//in case of reload new row ids were already added
					foreach (UInt32 i in rowIDs.ReadUInt32All())
						rowIdToKeep.Add(i);

					HashSet<UInt32> tempres = new HashSet<UInt32>(); //Avoid modification in loop
					rowIdToKeep.ToList().ForEach(f => tempres.Add(f));
					foreach (UInt32 i in tempres)
						if (rowIds.Contains(i))
							rowIdToKeep.Remove(i);

					rowIDs = rowIdToKeep.SelectMany(BitConverter.GetBytes).ToArray();

					byte[] newIds = rowIds.SelectMany(BitConverter.GetBytes).ToArray();

					tableby_dmKey[oldDimValue] = rowIDs;

					if (tableby_dmKey.Exists(newDimValue))
					{
						//Append new ids to existing
						newIds = newIds.append(tableby_dmKey[newDimValue]);
						tableby_dmKey[newDimValue] = newIds;
					}
					else
					{
						tableby_dmKey[newDimValue] = newIds;
					}
				}
				
			}

			public Nullable<DateTime> GetValue(object value)
			{
				Nullable<DateTime> ret;
				ret = null;
				if (value != null)
					ret = Convert.ToDateTime(value);

				return ret;
			}

			/// <summary>
			/// Finds the single fmr entry whose ids contain the row, then the dim value equal to
			/// that time. Returns null when nothing matches or the time is null or
			/// DateTime.MinValue; SingleOrDefault throws if the row is listed under two times.
			/// </summary>
			public override object GetDimValueByRowId(uint row)
			{

				//Get intermediate table
				Nullable<DateTime> matchKey = DateTime.MinValue;
				ITable<Nullable<DateTime>, byte[]> tmpTable = FmrStorageEngine.OpenXTable<Nullable<DateTime>, byte[]>(fmrTableName);
				if (tmpTable != null)
				{
					KeyValuePair<Nullable<DateTime>, byte[]> kvp = (from rec in tmpTable.AsEnumerable() where rec.Value.ReadUInt32All().Contains(row) select rec).SingleOrDefault();
					matchKey = kvp.Key;
				}
				//Get the column value
				Object mtchValue = null; ;
				if (matchKey > DateTime.MinValue)
				{
					ITable<long, Nullable<DateTime>> dimTable = DimStorageEngine.OpenXTable<long, Nullable<DateTime>>(dimTableName);
					if (dimTable != null)
					{
						mtchValue = (from rec in dimTable.AsEnumerable()	where rec.Value == matchKey	select rec).SingleOrDefault().Value;
					}
				}
				return mtchValue;
			}
		}
	}
