/*
 * xUnit tests of ScalesData against the Firebird database that ScalesDbFixture seeds once and
 * shares across this class. xUnit builds a new instance, and so a new ScalesData, for every test,
 * but all of them use the same connection string. The seed holds registrations and events 1 and 2
 * in November and 3 on 2026-12-01. The tests only read, so the order in which they run does not
 * matter. They cover the date-range lists and filters, cards by code, nearest-record JSON, blob
 * reads, graph decoding and a raw parameterised query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace ScalesDbAccess.Tests
{
    public class ScalesDataTests : IClassFixture<ScalesDbFixture>
    {
        /// <summary>
        /// Nov30 is midnight, yet row 2 dated 2026-11-30 is expected, so the range includes its
        /// last day; row 3 on 2026-12-01 falls outside.
        /// </summary>
        private static readonly DateTime Nov1 = new DateTime(2026, 11, 1);
        private static readonly DateTime Nov30 = new DateTime(2026, 11, 30);

        /// <summary>
        /// GRAPHIC_VES is typed Photo, and the GetReg test expects no such column, so list reads
        /// leave Photo fields out.
        /// </summary>
        private static readonly List<VesyField> RegFields = new List<VesyField>
        {
            Field("CODE", "sp_reg.\"CODE\"", "sp_reg.\"CODE\""),
            Field("COMMENTS", "sp_reg.COMMENTS", "sp_reg.COMMENTS"),
            Field("EVENS_REG", "SP_EVENTS_REG.name as EVENS_REG", "SP_EVENTS_REG.name"),
            Field("TYPEVENS_REG", "SP_TYPEVENTS_REG.name as TYPEVENS_REG", "SP_TYPEVENTS_REG.name"),
            Field("GRAPHIC_VES", "sp_reg.GRAPHIC_VES", "sp_reg.GRAPHIC_VES", VesyFieldDataType.Photo),
        };

        private static readonly List<VesyField> EventFields = new List<VesyField>
        {
            Field("CODE", "CODE", "CODE"),
            Field("FIRMA", "FIRMA", "FIRMA"),
            Field("GRAPHIC_VES", "GRAPHIC_VES", "GRAPHIC_VES", VesyFieldDataType.Photo),
        };

        private readonly ScalesDbFixture db;
        private readonly ScalesData data;

        /// <summary>
        /// xUnit injects the single shared fixture; this constructor runs before every test.
        /// </summary>
        public ScalesDataTests(ScalesDbFixture ADb)
        {
            db = ADb;
            data = new ScalesData(db.ConnectionString);
        }

        private static VesyField Field(string AName, string AFull, string AShort, VesyFieldDataType AType = VesyFieldDataType.String)
        {
            return new VesyField { FieldName = AName, SelectFieldNameFull = AFull, SelectFieldNameShort = AShort, FieldDataType = AType };
        }

        /// <summary>
        /// Takes alternating key and value arguments; an odd count throws on AKeysAndValues[i + 1],
        /// and a repeated key throws from SortedList.Add.
        /// </summary>
        private static SortedList<string, string> Filter(params string[] AKeysAndValues)
        {
            SortedList<string, string> filter = new SortedList<string, string>();
            for (int i = 0; i < AKeysAndValues.Length; i += 2)
                filter.Add(AKeysAndValues[i], AKeysAndValues[i + 1]);
            return filter;
        }

        private static int[] Codes(DataSet ADs)
        {
            // Convert.ToInt32 accepts whatever numeric type the CODE column comes back as; only
            // the first table is read.
            return ADs.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CODE"])).ToArray();
        }

        private static JsonElement Json(string AText)
        {
            return JsonDocument.Parse(AText).RootElement;
        }

        [Fact]
        public void GetReg_ReadsTheDateRangeNewestFirstWithNamesJoined_AndFilters()
        {
            // Newest first: code 2 (2026-11-30) comes before code 1 (2026-11-02). Row 2 joins
            // event 2, "Zero", whose type 1 is "Weighing".
            DataSet ds = data.GetReg(RegFields, Nov1, Nov30, Filter());
            Assert.Equal(new[] { 2, 1 }, Codes(ds));
            Assert.Equal("Zero", ds.Tables[0].Rows[0]["EVENS_REG"]);
            Assert.Equal("Weighing", ds.Tables[0].Rows[0]["TYPEVENS_REG"]);
            Assert.False(ds.Tables[0].Columns.Contains("GRAPHIC_VES"));

            // Lower-case key "comments" still matches, and "FIRST" finds "first check", so keys
            // and values match without regard to case. A blank value and an unknown key are
            // ignored, so both rows return.
            Assert.Equal(new[] { 1 }, Codes(data.GetReg(RegFields, Nov1, Nov30, Filter("comments", "FIRST"))));
            Assert.Equal(new[] { 2, 1 }, Codes(data.GetReg(RegFields, Nov1, Nov30, Filter("COMMENTS", " ", "NO_FIELD", "x"))));
        }

        [Fact]
        public void GetRegCard_AndGetEventCard_ReadTheRowOfACode()
        {
            // A card is read by code alone, without the date range: code 3 lies in December.
            Assert.Equal(new[] { 2 }, Codes(data.GetRegCard(RegFields, "2")));
            Assert.Equal(new[] { 3 }, Codes(data.GetEventCard(EventFields, "3")));
        }

        [Fact]
        public void GetEvents_ReadsTheDateRange_AndFilters()
        {
            Assert.Equal(new[] { 2, 1 }, Codes(data.GetEvents(EventFields, Nov1, Nov30, Filter())));
            // "alp" matches "Alpha"; event 3 is also Alpha but lies outside November, leaving only
            // code 1.
            Assert.Equal(new[] { 1 }, Codes(data.GetEvents(EventFields, Nov1, Nov30, Filter("FIRMA", "alp"))));
        }

        [Fact]
        public void GetNearestEventJson_ReadsTheFirstEventAfterTheTime()
        {
            // Dates come as "yyyy-MM-dd HH:mm:ss", times as "HH:mm:ss" and update stamps with
            // milliseconds. DOC_NUMB must survive a quote, tab, backslash and newline through
            // JSON.
            JsonElement first = Json(data.GetNearestEventJson(Nov1, "base1", false));
            Assert.Equal("1", first.GetProperty("CODE").GetString());
            Assert.Equal("2026-11-02 00:00:00", first.GetProperty("EVENT_DATE").GetString());
            Assert.Equal("08:10:00", first.GetProperty("EVENT_TIME").GetString());
            Assert.Equal("2026-11-02 08:15:00.125", first.GetProperty("DATETIME_UPDATE").GetString());
            Assert.Equal(ScalesDbFixture.Text, first.GetProperty("DOC_NUMB").GetString());
            Assert.Equal("base1", first.GetProperty("ID_DATABASA").GetString());
            Assert.False(first.TryGetProperty("GRAPHIC_VES", out _));

            // With true, the blob is added as base64.
            JsonElement withGraph = Json(data.GetNearestEventJson(Nov1, "base1", true));
            Assert.Equal(Convert.ToBase64String(db.Graph), withGraph.GetProperty("GRAPHIC_VES").GetString());

            // This time equals event 1's DATETIME_UPDATE, 08:15:00.125, and event 1 is skipped; so
            // is event 3 at 10:15:00 below.
            JsonElement next = Json(data.GetNearestEventJson(new DateTime(2026, 11, 2, 8, 15, 0, 125), "base1", false));
            Assert.Equal("2", next.GetProperty("CODE").GetString());

            JsonElement none = Json(data.GetNearestEventJson(new DateTime(2026, 12, 1, 10, 15, 0), "base1", false));
            // When nothing follows, the object holds only the database id.
            Assert.Equal("base1", Assert.Single(none.EnumerateObject()).Value.GetString());
        }

        [Fact]
        public void GetNearestRegJson_ReadsTheFirstRegistrationAfterTheTime()
        {
            JsonElement first = Json(data.GetNearestRegJson(Nov1, "base1", true));
            Assert.Equal("1", first.GetProperty("CODE").GetString());
            Assert.Equal("2026-11-02 00:00:00", first.GetProperty("REG_DATE").GetString());
            Assert.Equal("08:00:00", first.GetProperty("REG_TIME").GetString());
            Assert.Equal("Calibration", first.GetProperty("EVENS_REG").GetString());
            Assert.Equal("Weighing", first.GetProperty("TYPEVENS_REG").GetString());
            Assert.Equal("2026-11-02 08:00:00.125", first.GetProperty("DATETIME_UPDATE").GetString());
            Assert.Equal(ScalesDbFixture.Text, first.GetProperty("COMP").GetString());
            Assert.Equal(Convert.ToBase64String(db.Graph), first.GetProperty("GRAPHIC_VES").GetString());
            Assert.False(Json(data.GetNearestRegJson(Nov1, "base1", false)).TryGetProperty("GRAPHIC_VES", out _));

            JsonElement none = Json(data.GetNearestRegJson(new DateTime(2026, 12, 1, 10, 0, 0), "base1", false));
            Assert.Equal("base1", Assert.Single(none.EnumerateObject()).Value.GetString());
        }

        [Fact]
        public void GetPhotoById_ReadsTheStoredBlob_AndEmptyForABadFieldOrCode()
        {
            Assert.Equal(db.Graph, data.GetRegPhotoById("1", "GRAPHIC_VES"));
            // A field argument carrying extra SQL text returns an empty array, just as an unknown
            // code does.
            Assert.Empty(data.GetRegPhotoById("1", "GRAPHIC_VES from SP_REG --"));
            Assert.Empty(data.GetRegPhotoById("99", "GRAPHIC_VES"));

            Assert.Equal(db.Graph, data.GetEventPhotoById("1", "GRAPHIC_VES"));
            Assert.Empty(data.GetEventPhotoById("1", "GRAPHIC_VES from EVENTS --"));
            Assert.Empty(data.GetEventPhotoById("99", "GRAPHIC_VES"));

            // DBNull converts to an empty array rather than null.
            Assert.Empty(data.GetByteArrayFromField(DBNull.Value));
        }

        [Fact]
        public void GetGraph_ReadsTheWeightsAndTimes_AndNothingFromAShortBlob()
        {
            GraphPoints[] points = data.GetGraph(db.Graph);
            Assert.Equal(new[] { 100.5f, 200f }, points.Select(p => p.Weight));
            Assert.Equal(new[] { ScalesDbFixture.GraphTime1, ScalesDbFixture.GraphTime2 }, points.Select(p => p.Time));
            // Three bytes cannot even hold the 4-byte point count, so no points result.
            Assert.Empty(data.GetGraph(new byte[3]));
        }

        [Fact]
        public void ExecuteDataSet_ReadsAParameterisedQuery_AndThrowsOnBadSql()
        {
            // The parameter is named without "@" here and with "@" in the SQL.
            DataSet ds = data.ExecuteDataSet("select COMMENTS from SP_REG where CODE = @code",
                new List<FbParameter> { new FbParameter("code", 3) });
            Assert.Equal("third check", Assert.Single(ds.Tables[0].Rows.Cast<DataRow>())["COMMENTS"]);
            // Bad SQL surfaces as FbException, not as an empty set.
            Assert.Throws<FbException>(() => data.ExecuteDataSet("select NOTHING from NOWHERE", new List<FbParameter>()));
        }
    }
}
