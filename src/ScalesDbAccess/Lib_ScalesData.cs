/*
 * Builds Firebird SQL over the SP_REG register (joined to its event-type tables) and the EVENTS
 * table, runs it through ExecuteDataSet with a fresh connection per call, and returns DataSets,
 * one-row JSON strings, raw blob bytes or decoded graph points. Column lists come from VesyField
 * entries, and Photo fields are left out of select lists; the photo methods fetch them separately.
 * Filter pairs from a query map are matched to field names case-insensitively and become
 * parameterised LIKE conditions. The JSON methods return the first row updated after a given time,
 * so feeding each result's DATETIME_UPDATE back in steps through changed rows one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;

//----------------------------------------------------------------------------------------
namespace ScalesDbAccess
{
    public class ScalesData
    {
        /// <summary>
        /// Only the connection string is kept; ExecuteDataSet builds a new connection from it for
        /// every query, so instances share no open connection.
        /// </summary>
        private string strConnectionString = "";

        public ScalesData(string _connectionString)
        {
            strConnectionString = _connectionString;
        }

        #region Формирование и выполнение SQL-запроса

        /// <summary>
        /// Returns a template that still contains the ##WHERE_SECTION## placeholder; every caller
        /// must replace it, and whatever it inserts is followed directly by the ORDER BY clause,
        /// newest update first.
        /// </summary>
        private string GetSqlText_Reg(List<VesyField> AFields)
        {
            string selects = "";
            foreach (VesyField field in AFields)
                if (field.FieldDataType != VesyFieldDataType.Photo)
                    selects = selects + field.SelectFieldNameFull + ",";

            // Drops the trailing comma; if the list is empty or holds only Photo fields, nothing
            // is trimmed and the select list stays empty.
            if (selects.Length > 0)
                selects = selects.Substring(0, selects.Length - 1);

            string sql = "select " + selects +
                         " from sp_reg" +
                         " LEFT OUTER JOIN SP_EVENTS_REG ON SP_EVENTS_REG.CODE = SP_REG.evens_reg" +
                         " LEFT OUTER JOIN SP_TYPEVENTS_REG ON SP_TYPEVENTS_REG.CODE = SP_EVENTS_REG.typevens_reg" +
                         " ##WHERE_SECTION##" +
                         "ORDER BY sp_reg.DATETIME_UPDATE DESC ";
            return sql;
        }
        #endregion

        /// <summary>
        /// Accepts only plain identifiers (a letter or underscore, then letters, digits,
        /// underscores or $), so "GRAPHIC_VES" passes while "A,B" or "X FROM Y" fails; the photo
        /// methods rely on this before pasting the name into SQL.
        /// </summary>
        private static bool IsFieldName(string AFieldName)
        {
            return Regex.IsMatch(AFieldName, "^[A-Za-z_][A-Za-z0-9_$]*$");
        }

        /// <summary>
        /// Widens the range to whole days: ADate1 and ADate2 both on 5 March at 14:30 give 5 March
        /// 00:00:00 through 5 March 23:59:59 on DATETIME_UPDATE.
        /// </summary>
        public DataSet GetReg(List<VesyField> AFields, DateTime ADate1, DateTime ADate2, SortedList<string, string> queryString)
        {
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("date1", new DateTime(ADate1.Year, ADate1.Month, ADate1.Day, 0, 0, 0)));
            list.Add(new FbParameter("date2", new DateTime(ADate2.Year, ADate2.Month, ADate2.Day, 23, 59, 59)));
            string sql = GetSqlText_Reg(AFields);
            // Seeds the extra conditions with a no-op term so each filter can simply append " and
            // (...)".
            string sWhere = " and (1=1)";
            foreach (KeyValuePair<string, string> item in queryString)
            {
                // Blank values and keys that match no field add nothing; a key matching two fields
                // with the same name adds two conditions.
                if (item.Value.Trim() != "")
                    foreach (VesyField f in AFields)
                        if (item.Key.ToUpper() == f.FieldName.ToUpper())
                        {
                            // Names come from the current parameter count, so with date1 and date2
                            // already added the first filter is filter2, the next filter3, and no
                            // two clash.
                            string parName = "filter" + list.Count;
                            // Both sides are upper-cased and the value is wrapped in %, making
                            // this a case-insensitive substring match: "abc" becomes "%ABC%".
                            list.Add(new FbParameter(parName, "%" + item.Value.Trim().ToUpper() + "%"));
                            sWhere = sWhere + " and (upper(" + f.SelectFieldNameShort + ") like @" + parName + ") ";
                        }
            }

            sql = sql.Replace("##WHERE_SECTION##",
                "where sp_reg.DATETIME_UPDATE >= @date1 and sp_reg.DATETIME_UPDATE <= @date2 " + sWhere);
            return ExecuteDataSet(sql, list);
        }


        /// <summary>
        /// Uses the same select list and joins as GetReg, narrowed to the single register row whose
        /// code equals ACode.
        /// </summary>
        public DataSet GetRegCard(List<VesyField> AFields, string ACode)
        {
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("ACode", ACode));
            string sql = GetSqlText_Reg(AFields);
            sql = sql.Replace("##WHERE_SECTION##",
                "where sp_reg.code = @ACode ");
            return ExecuteDataSet(sql, list);
        }


        /// <summary>
        /// Unlike GetReg, both bounds are truncated to midnight here, and the select list uses the
        /// quoted FieldName rather than SelectFieldNameFull, while filters still use
        /// SelectFieldNameShort.
        /// </summary>
        public DataSet GetEvents(List<VesyField> AFields, DateTime ADate1, DateTime ADate2, SortedList<string, string> queryString)
        {
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("date1", new DateTime(ADate1.Year, ADate1.Month, ADate1.Day, 0, 0, 0)));
            list.Add(new FbParameter("date2", new DateTime(ADate2.Year, ADate2.Month, ADate2.Day, 0, 0, 0)));

            string selects = "";
            foreach (VesyField field in AFields)
                if (field.FieldDataType != VesyFieldDataType.Photo)
                    selects = selects + "\"" + field.FieldName + "\",";
            if (selects.Length > 0)
                selects = selects.Substring(0, selects.Length - 1);
            string sWhere = " and (1=1)";
            // Same filter handling as GetReg: trimmed, upper-cased substring LIKE per matching
            // field, with parameter names numbered from the list size.
            foreach (KeyValuePair<string, string> item in queryString)
            {
                if (item.Value.Trim() != "")
                    foreach (VesyField f in AFields)
                        if (item.Key.ToUpper() == f.FieldName.ToUpper())
                        {
                            string parName = "filter" + list.Count;
                            list.Add(new FbParameter(parName, "%" + item.Value.Trim().ToUpper() + "%"));
                            sWhere = sWhere + " and (upper(" + f.SelectFieldNameShort + ") like @" + parName + ") ";
                        }
            }
            // Newest events first, ordered by date then by time within a date.
            return ExecuteDataSet("select " + selects + " from EVENTS" +
                                  " where \"DATE\" >= @date1" +
                                  " and \"DATE\" <= @date2 " +sWhere+
                                  " order by \"DATE\" desc, \"TIME\" desc", list);
        }

        /// <summary>
        /// Fetches one EVENTS row by CODE with the same quoted, Photo-free column list as
        /// GetEvents.
        /// </summary>
        public DataSet GetEventCard(List<VesyField> AFields, string ACode)
        {
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("ACode", ACode));
            string selects = "";
            foreach (VesyField field in AFields)
                if (field.FieldDataType != VesyFieldDataType.Photo)
                    selects = selects + "\"" + field.FieldName + "\",";
            if (selects.Length > 0)
                selects = selects.Substring(0, selects.Length - 1);
            return ExecuteDataSet("select " + selects + " from EVENTS where \"CODE\" = @ACode", list);
        }

        public string GetNearestEventJson(DateTime AUpdatetime, string ID_DataBasa, bool Graph)
        {
            List<FbParameter> list = new List<FbParameter>();
            // The JSON below writes DATETIME_UPDATE only to milliseconds, so a value fed back can
            // sit just below the stored one; adding 1 ms keeps the same row from being returned
            // again.
            DateTime updatetime = AUpdatetime.AddMilliseconds(1);
            list.Add(new FbParameter("AUpdateTime", updatetime));

            string selects = "";
            // The four graph blobs are read only on request, which keeps the usual reply small.
            if (Graph)
            {
                selects += "GRAPHIC_VES,";
                selects += "GRAPHIC_OSY,";
                selects += "GRAPHIC_VES_2,";
                selects += "GRAPHIC_OSY_2,";
            }
            selects += "CODE,";
            selects += "DOC,";
            selects += "TYP_EVENT,";
            // DATE and TIME are aliased so the JSON keys and the AsDate and AsTime lists below
            // refer to EVENT_DATE and EVENT_TIME.
            selects += "\"DATE\" as EVENT_DATE,";
            selects += "\"TIME\" as EVENT_TIME,";
            selects += "IDFIRMA,";
            selects += "FIRMA,";
            selects += "IDFIRMA_POL,";
            selects += "FIRMA_POL,";
            selects += "ID_PUNKT_OTPR,";
            selects += "PUNKT_OTPR,";
            selects += "ID_PUNKT_NAZN,";
            selects += "PUNKT_NAZN,";
            selects += "IDGRUZ,";
            selects += "GRUZ_NAME,";
            selects += "IDVODITEL,";
            selects += "STRVODITEL,";
            selects += "DOC_NUMB,";
            selects += "DOC_DATE,";
            selects += "DOC_TARA,";
            selects += "DOC_BRUTTO,";
            selects += "DOC_NETTO,";
            selects += "IDMARKA_TS,";
            selects += "MARKA_TS,";
            selects += "NOMER_TS,";
            selects += "REGION_TS,";
            selects += "NOMER_PR,";
            selects += "REGION_PR,";
            selects += "USER_BASA,";
            selects += "TYP_TARA_NAME,";
            selects += "TARA,";
            selects += "DATE_TARA,";
            selects += "TIME_TARA,";
            selects += "TYP_BRUTTO_NAME,";
            selects += "BRUTTO,";
            selects += "DATE_BRUTTO,";
            selects += "TIME_BRUTTO,";
            selects += "NETTO,";
            selects += "ENABLE,";
            selects += "VESYNAME,";
            selects += "DATETIME_UPDATE";

            // These lists pick the output format per column by its returned name: date-only,
            // time-only, full timestamp with milliseconds, or Base64 for blobs; any other column
            // is written with its plain ToString text.
            List<string> AsDate = new List<string>(new string[] { "DATE_TARA", "DATE_BRUTTO", 
                    "EVENT_DATE"});
            List<string> AsTime = new List<string>(new string[] { "TIME_TARA", "TIME_BRUTTO", 
                    "EVENT_TIME" });
            List<string> AsDateTime = new List<string>(new string[] { "DATETIME_UPDATE" });
            List<string> AsPhoto = new List<string>(new string[] {
                                "GRAPHIC_VES",
                                "GRAPHIC_OSY",
                                "GRAPHIC_VES_2",
                                "GRAPHIC_OSY_2" 
            });

            //-----------------------------------------------------------

            string sql = "select first 1 " + selects + " from EVENTS where DATETIME_UPDATE > @AUpdateTime order by DATETIME_UPDATE";
            // FIRST 1 with an ascending order gives the earliest row updated after the given time,
            // not the latest.
            DataSet dsQ = ExecuteDataSet(sql, list);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            // With no newer row the object holds only the ID_DATABASA pair.
            if (dsQ.Tables[0].Rows.Count > 0)
                foreach (DataColumn dc in dsQ.Tables[0].Columns)
                {
                    // A DBNull column yields an empty string here, and the typed conversions below
                    // also fall back to an empty string when they fail.
                    string value = dsQ.Tables[0].Rows[0][dc.ColumnName].ToString();
                    if (AsDate.Contains(dc.ColumnName))
                    {
                        try
                        {
                            // The value is parsed from its string form and rewritten as
                            // "yyyy-MM-dd HH:mm:ss"; a null date gives "" and fails to parse, so
                            // it stays empty.
                            value = DateTime.Parse(dsQ.Tables[0].Rows[0][dc.ColumnName].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    else if (AsTime.Contains(dc.ColumnName))
                    {
                        try
                        {
                            value = DateTime.Parse(dsQ.Tables[0].Rows[0][dc.ColumnName].ToString()).ToString("HH:mm:ss");
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    else if (AsDateTime.Contains(dc.ColumnName))
                    {
                        try
                        {
                            // A direct cast, so a DBNull timestamp throws and is written as an
                            // empty string.
                            value = ((DateTime)dsQ.Tables[0].Rows[0][dc.ColumnName]).ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    else if (AsPhoto.Contains(dc.ColumnName))
                    {
                        try
                        {
                            // Blob bytes go out as Base64; a null blob fails the cast and becomes
                            // "".
                            value = Convert.ToBase64String((byte[])dsQ.Tables[0].Rows[0][dc.ColumnName]);
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    // Backslashes are doubled before quotes are escaped, otherwise the backslash
                    // added for each quote would be doubled too: a"b becomes a\"b, and a\b becomes
                    // a\\b.
                    value = value.Replace("\\", "\\\\");
                    value = value.Replace("\"", "\\\"");
                    value = Regex.Replace(value, "[\\x00-\\x1f]", m => "\\u" + ((int)m.Value[0]).ToString("x4"));
                    // Every column line ends with a comma; the final ID_DATABASA pair carries
                    // none, so the object is well-formed whether zero or many columns were
                    // written.
                    string sRow = string.Format("\"{0}\" : \"{1}\",", dc.ColumnName, value);
                    sb.AppendLine(sRow);
                }
            sb.AppendLine(string.Format("\"{0}\" : \"{1}\"", "ID_DATABASA", ID_DataBasa));
            sb.AppendLine("}");
            return sb.ToString();
        }

        /// <summary>
        /// Same cursor-style lookup as GetNearestEventJson but over SP_REG with its event-type
        /// joins, giving the event name, its code and its type name per register row.
        /// </summary>
        public string GetNearestRegJson(DateTime AUpdatetime, string ID_DataBasa, bool Graph)
        {
            List<FbParameter> list = new List<FbParameter>();
            // Adds 1 ms for the same reason as in GetNearestEventJson: timestamps go out with only
            // millisecond precision.
            DateTime updatetime = AUpdatetime.AddMilliseconds(1);
            list.Add(new FbParameter("AUpdateTime", updatetime));


            string selects = "";
            if (Graph)
            {
                selects += "sp_reg.graphic_ves as GRAPHIC_VES,";
                selects += "sp_reg.graphic_osy as GRAPHIC_OSY,";
            }
            selects += "sp_reg.\"CODE\",";
            // Aliases put the date and time under REG_DATE and REG_TIME, the names the format
            // lists below look for.
            selects += "sp_reg.\"DATE\" as REG_DATE,";
            selects += "sp_reg.\"TIME\" as REG_TIME,";
            selects += "SP_TYPEVENTS_REG.name as TYPEVENS_REG,";
            selects += "SP_EVENTS_REG.code as CODE_EVENTS_REG,";
            selects += "SP_EVENTS_REG.name as EVENS_REG,";
            selects += "sp_reg.COMMENTS as COMMENTS,";
            selects += "sp_reg.MASSA as MASSA,";
            selects += "sp_reg.\"USER\" as USER_NAME,";
            selects += "sp_reg.vesyname as VESYNAME,";
            selects += "sp_reg.COMP as COMP,";
            selects += "sp_reg.DATETIME_UPDATE as DATETIME_UPDATE";

            // Only two graph blobs exist on this side, so AsPhoto names two columns.
            List<string> AsDate = new List<string>(new string[] { "REG_DATE" });
            List<string> AsTime = new List<string>(new string[] { "REG_TIME" });
            List<string> AsDateTime = new List<string>(new string[] { "DATETIME_UPDATE" });
            List<string> AsPhoto = new List<string>(new string[] { "GRAPHIC_VES", "GRAPHIC_OSY" });

            //-----------------------------------------------------------

            string sql = "select first 1 " + selects + " from sp_reg" +
                                     " LEFT OUTER JOIN SP_EVENTS_REG ON SP_EVENTS_REG.CODE = SP_REG.evens_reg" +
                                     " LEFT OUTER JOIN SP_TYPEVENTS_REG ON SP_TYPEVENTS_REG.CODE = SP_EVENTS_REG.typevens_reg" +
                                     " where DATETIME_UPDATE > @AUpdateTime order by DATETIME_UPDATE";

            // Returns at most one row, the earliest register entry updated after the given time.
            DataSet dsQ = ExecuteDataSet(sql, list);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            if (dsQ.Tables[0].Rows.Count > 0)
                foreach (DataColumn dc in dsQ.Tables[0].Columns)
                {
                    string value = dsQ.Tables[0].Rows[0][dc.ColumnName].ToString();
                    if (AsDate.Contains(dc.ColumnName))
                    {
                        try
                        {
                            value = DateTime.Parse(dsQ.Tables[0].Rows[0][dc.ColumnName].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    else if (AsTime.Contains(dc.ColumnName))
                    {
                        try
                        {
                            value = DateTime.Parse(dsQ.Tables[0].Rows[0][dc.ColumnName].ToString()).ToString("HH:mm:ss");
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    else if (AsDateTime.Contains(dc.ColumnName))
                    {
                        try
                        {
                            value = ((DateTime)dsQ.Tables[0].Rows[0][dc.ColumnName]).ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    else if (AsPhoto.Contains(dc.ColumnName))
                    {
                        try
                        {
                            value = Convert.ToBase64String((byte[])dsQ.Tables[0].Rows[0][dc.ColumnName]);
                        }
                        catch
                        {
                            value = "";
                        }
                    }
                    value = value.Replace("\\", "\\\\");
                    value = value.Replace("\"", "\\\"");
                    value = Regex.Replace(value, "[\\x00-\\x1f]", m => "\\u" + ((int)m.Value[0]).ToString("x4"));
                    string sRow = string.Format("\"{0}\" : \"{1}\",", dc.ColumnName, value);
                    sb.AppendLine(sRow);
                }
            sb.AppendLine(string.Format("\"{0}\" : \"{1}\"", "ID_DATABASA", ID_DataBasa));
            sb.AppendLine("}");
            return sb.ToString();
        }


        /// <summary>
        /// Yields an empty array, never null, when the field name is not a plain identifier, no row
        /// has that code (indexing Rows[0] throws and is caught), or the blob is null.
        /// </summary>
        public byte[] GetRegPhotoById(string id, string AFieldName)
        {
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("id", id));
            try
            {
                if (!IsFieldName(AFieldName))
                    return new byte[0];
                // The column name cannot be a parameter, so it is concatenated only after
                // IsFieldName has accepted it; the code itself is still passed as @id.
                DataSet ds = ExecuteDataSet("select " + AFieldName + " from SP_REG where CODE=@id", list);
                byte[] btData = ds.Tables[0].Rows[0][AFieldName] as byte[];
                return btData ?? new byte[0];
            }
            catch
            {
                return new byte[0];
            }
        }


        /// <summary>
        /// Mirror of GetRegPhotoById for the EVENTS table, with the same empty-array results for a
        /// bad name, no row or a null blob.
        /// </summary>
        public byte[] GetEventPhotoById(string id, string FieldName)
        {
            List<FbParameter> list = new List<FbParameter>();
            list.Add(new FbParameter("id", id));
            try
            {
                if (!IsFieldName(FieldName))
                    return new byte[0];
                DataSet ds = ExecuteDataSet("select " + FieldName + " from EVENTS where CODE=@id", list);
                byte[] btData = ds.Tables[0].Rows[0][FieldName] as byte[];
                return btData ?? new byte[0];
            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Any value that is not a byte array, including DBNull, comes back as an empty array.
        /// </summary>
        public byte[] GetByteArrayFromField(object blobObject)
        {
            try
            {
                byte[] btData = blobObject as byte[];
                return btData ?? new byte[0];
            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Blob layout: a 4-byte count N at offset 0, then N floats (weights) from offset 4, then N
        /// doubles (OLE Automation dates) from offset 4 + 4N; for N = 2 the weights sit at 4 and 8,
        /// the times at 12 and 20, and the blob needs 28 bytes. BitConverter reads in the machine's
        /// byte order.
        /// </summary>
        public GraphPoints[] GetGraph(byte[] AGraphData)
        {
            if (AGraphData.Length < 4)
                return new GraphPoints[0];
            try
            {
                int ItemsCount = System.BitConverter.ToInt32(AGraphData, 0);
                GraphPoints[] Points = new GraphPoints[ItemsCount];
                // iPoint counts from 1, so iPoint - 1 is the 0-based byte offset: 4 for the first
                // weight.
                int iPoint = 5;
                for (int i1 = 0; i1 < ItemsCount; i1++)
                {
                    Points[i1].Weight = System.BitConverter.ToSingle(AGraphData, (iPoint - 1) + (i1 * 4));
                }
                // The time section starts right after N weights: for N = 3, iPoint is 17 and the
                // first double is read at offset 16.
                iPoint = 5 + (ItemsCount * 4);
                for (int i1 = 0; i1 < ItemsCount; i1++)
                {
                    double dt = System.BitConverter.ToDouble(AGraphData, (iPoint - 1) + (i1 * 8));
                    Points[i1].Time = DateTime.FromOADate(dt);
                }
                return Points;
            }
            catch
            {
                // A blob shorter than its count implies, or a negative count, throws inside the
                // try and yields an empty array instead of a partial one.
                return new GraphPoints[0];
            }
        }

        /// <summary>
        /// Runs one SELECT on a new connection; the adapter opens the closed connection for Fill
        /// and closes it again, and every table returned lands in the DataSet, the first one being
        /// what callers read as Tables[0].
        /// </summary>
        public DataSet ExecuteDataSet(string commandtext, List<FbParameter> AParList)
        {
            FbCommand cmd = new FbCommand();
            FbConnection conn = new FbConnection();
            conn.ConnectionString = this.strConnectionString;
            cmd.Connection = conn;

            // The given parameter objects are attached to this command as they are, so their names
            // must match the @names in commandtext.
            foreach (FbParameter par in AParList)
                cmd.Parameters.Add(par);

            cmd.CommandText = commandtext;
            DataSet dsResult = new DataSet();
            FbDataAdapter adapter = new FbDataAdapter();
            adapter.SelectCommand = cmd;
            adapter.Fill(dsResult);
            conn.Close();
            conn.Dispose();
            return dsResult;
        }


        /// <summary>
        /// Plain holder for one weighing: its Id with tare, gross and net amounts as decimals.
        /// </summary>
        public class OneWeighting
        {
            public string Id;
            public decimal tare;
            public decimal gross;
            public decimal net;

        }

    }


    /// <summary>
    /// One decoded graph sample: a weight from the float section and its moment from the matching
    /// OLE date.
    /// </summary>
    public struct GraphPoints
    {
        public float Weight;
        public DateTime Time;
    }

    /// <summary>
    /// Describes one column: FieldName is matched against filter keys and quoted in EVENTS queries,
    /// SelectFieldNameFull goes into the SP_REG select list, SelectFieldNameShort sits inside
    /// upper() in filter conditions, and a Photo type keeps the column out of every select list.
    /// </summary>
    public struct VesyField
    {
        public string FieldName;
        public string SelectFieldNameFull;
        public string SelectFieldNameShort;
        public string FieldTitle;
        public VesyFieldDataType FieldDataType;

        public bool ShowInTable;
        public bool ShowInCard;
        public bool ShowInFilter;
    }

    /// <summary>
    /// String is 0 and Number15_2 is 1; the rest follow in order, so Photo is 6 and Graph is 7. Of
    /// these, ScalesData tests only Photo.
    /// </summary>
    public enum VesyFieldDataType
    {
        String = 0,
        Number15_2 = 1,
        Number15_0,
        Date,
        Time,
        DateTime,
        Photo,
        Graph,
    }
}
