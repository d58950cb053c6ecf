/*
 * Reads a scales database through ScalesData with a connection string and a date range from the
 * command line, and prints each result to the console. It reads the registration journal and then
 * the weighing events for the range. For each, it opens the card of the first row's CODE. It then
 * prints the JSON of the nearest registration and event after the first date. Finally it decodes
 * the weight graph blob of that first event. The card and graph steps run only when the list
 * before them returned a row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using ScalesDbAccess;

namespace ScalesDbAccess.Example
{
    // Reads a scales database as a back end does.
    // Arguments: a connection string, a first date and a last date (yyyy-MM-dd).
    public class Program
    {
        public static void Main(string[] args)
        {
            // Needs at least three arguments. ParseExact accepts only the exact form, so
            // "2026-11-02" parses and "02.11.2026" throws FormatException.
            ScalesData data = new ScalesData(args[0]);
            DateTime date1 = DateTime.ParseExact(args[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime date2 = DateTime.ParseExact(args[2], "yyyy-MM-dd", CultureInfo.InvariantCulture);

            // Joined names use an alias in the full expression ("as EVENS_REG") so the column
            // comes back under the field name, while the short form is the bare column.
            List<VesyField> regFields = new List<VesyField>
            {
                Field("CODE", "sp_reg.\"CODE\"", "sp_reg.\"CODE\""),
                Field("DATE", "sp_reg.\"DATE\"", "sp_reg.\"DATE\""),
                Field("TIME", "sp_reg.\"TIME\"", "sp_reg.\"TIME\""),
                Field("EVENS_REG", "SP_EVENTS_REG.name as EVENS_REG", "SP_EVENTS_REG.name"),
                Field("COMMENTS", "sp_reg.COMMENTS", "sp_reg.COMMENTS"),
                Field("MASSA", "sp_reg.MASSA", "sp_reg.MASSA"),
                Field("USER", "sp_reg.\"USER\"", "sp_reg.\"USER\""),
            };
            List<VesyField> eventFields = new List<VesyField>();
            // Each name is wrapped in double quotes, so DATE becomes "DATE": quoted identifiers
            // let reserved words such as DATE and TIME serve as column names.
            foreach (string name in new[] { "CODE", "DATE", "TIME", "FIRMA", "GRUZ_NAME", "NOMER_TS", "BRUTTO", "TARA", "NETTO" })
                eventFields.Add(Field(name, "\"" + name + "\"", "\"" + name + "\""));

            // An empty SortedList passes no filter terms.
            DataSet regs = data.GetReg(regFields, date1, date2, new SortedList<string, string>());
            Print("Registration journal", regs);
            string regCode = FirstCode(regs);
            if (regCode != null)
                Print("Registration card " + regCode, data.GetRegCard(regFields, regCode));

            DataSet events = data.GetEvents(eventFields, date1, date2, new SortedList<string, string>());
            Print("Weighing events", events);
            string eventCode = FirstCode(events);
            if (eventCode != null)
                Print("Event card " + eventCode, data.GetEventCard(eventFields, eventCode));

            Console.WriteLine("== Next registration after " + args[1]);
            // "scales" is passed as the database id; false leaves the GRAPHIC_VES blob out of the
            // JSON.
            Console.WriteLine(data.GetNearestRegJson(date1, "scales", false));
            Console.WriteLine("== Next event after " + args[1]);
            Console.WriteLine(data.GetNearestEventJson(date1, "scales", false));

            if (eventCode != null)
            {
                Console.WriteLine("== Weight graph of event " + eventCode);
                // GetEventPhotoById fetches the event's GRAPHIC_VES bytes, and GetGraph turns them
                // into time and weight points; an empty or too-short blob prints no lines.
                foreach (GraphPoints point in data.GetGraph(data.GetEventPhotoById(eventCode, "GRAPHIC_VES")))
                    Console.WriteLine(point.Time.ToString("yyyy-MM-dd HH:mm:ss.fff") + "  " + point.Weight);
            }
        }

        private static VesyField Field(string AName, string AFull, string AShort)
        {
            // FieldTitle simply reuses the name.
            return new VesyField { FieldName = AName, FieldTitle = AName, SelectFieldNameFull = AFull, SelectFieldNameShort = AShort };
        }

        private static string FirstCode(DataSet ADs)
        {
            // Guards Rows[0], which would throw on an empty result; the first table must still
            // have a CODE column.
            if (ADs.Tables.Count == 0 || ADs.Tables[0].Rows.Count == 0)
                return null;
            return ADs.Tables[0].Rows[0]["CODE"].ToString();
        }

        private static void Print(string ATitle, DataSet ADs)
        {
            Console.WriteLine("== " + ATitle);
            foreach (DataTable table in ADs.Tables)
            {
                // A header line of column names, then one line per row; DBNull values print as
                // empty text.
                Console.WriteLine(string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in table.Rows)
                    Console.WriteLine(string.Join(" | ", row.ItemArray));
            }
        }
    }
}
