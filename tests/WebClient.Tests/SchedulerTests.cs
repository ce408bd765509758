/*
 * Drives the Scheduler page through SchedulerPage and checks the outcome both in the page it
 * returns and in rows read back from the database with Database.Scalar. The Jobs region walks the
 * normal flows: picking a group, storing its set points, editing the week-day, week-end, holiday
 * and special-day schedules. The Rules region covers limits, confirmations, failures, Celsius
 * conversion and refused deletes. Every test shares one database and one log file, so tests run
 * one at a time and each starts after a reset.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebClient.Tests
{
    /// <summary>
    /// The jobs of the Scheduler control (../shared/JOBS.md) on the running site, in °F at security level 9,
    /// then the rules they rest on. Each test starts from the controller's stand-in data.
    /// </summary>
    public class SchedulerTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one and no
        /// test sees rows written by another.
        /// </summary>
        public SchedulerTests()
        {
            Database.Reset();
        }

        /// <summary>
        /// Returns the listed columns of one NodeGroup row as a single space-joined string, so one
        /// assertion can check several columns at once; boolean columns come back as t or f.
        /// </summary>
        private static object GroupRow(int intGroupID, string strColumns)
        {
            // The column list and id are spliced straight into the SQL text, so callers pass only
            // the fixed column names written in these tests.
            return Database.Scalar("SELECT concat_ws(' ', " + strColumns + ") FROM NodeGroup WHERE NodeGroupID = " + intGroupID);
        }

        #region Jobs
        [Fact]
        public void OpenPage_ListsTheGroups_AndShowsTheFirstGroupsSetPoints()
        {
            SchedulerPage page = new SchedulerPage();
            // The group names are read from the text of each option element in page order, so this
            // also checks the listing order.
            Assert.Equal(new[] { "Office WPT", "Warehouse DB", "Lobby Mixed", "Annex New" },
                Regex.Matches(page.Html, "<option[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value));
            // The first group has the WPT type, so only its panel is rendered and the DB panel is
            // absent.
            Assert.Contains("WPT_ONLY_Panel", page.Html);
            Assert.DoesNotContain("DB_ONLY_Panel", page.Html);
            Assert.Equal("72 80", page.Value("txtOccupancy") + " " + page.Value("txtUnOccupancy"));
            Assert.Contains("Occupied Setpoint (°F)", page.Html);
        }

        [Fact]
        public void PickGroup_ShowsThePanelOfItsType_WithItsSetPoints()
        {
            // Group 2 has the DB type, so picking it swaps the WPT panel for the DB panel with its
            // four cool-above and heat-below boxes.
            SchedulerPage page = new SchedulerPage().SelectGroup(2);
            Assert.Contains("DB_ONLY_Panel", page.Html);
            Assert.DoesNotContain("WPT_ONLY_Panel", page.Html);
            Assert.Equal("74 70 80 70", string.Join(" ", new[] { "DB_Occupied_Cool_Above_TextBox", "DB_Occupied_Heat_below_TextBox",
                "DB_Unoccupied_Cool_Above_TextBox", "DB_Unoccupied_Heat_below_TextBox" }.Select(page.Value)));

            // Group 4 holds both node types and has a node that has not reported, so the mixed
            // panel appears along with a caution in the error area.
            page.SelectGroup(4);
            Assert.Contains("WPT_DB_Panel", page.Html);
            Assert.StartsWith("Caution: one or more nodes in this group has not reported", page.Error);
        }

        [Fact]
        public void UpdateWptSetPoints_StoresThem_AndLogs()
        {
            // The log is checked only for text written after this point: its length is taken now
            // and only the later substring is searched.
            string strLog = Path.Combine(Database.Root, "src/WebClient/App_Data/WebClient.log");
            int intLogLength = File.Exists(strLog) ? File.ReadAllText(strLog).Length : 0;

            SchedulerPage page = new SchedulerPage().Click("btnUpdateSetPoint", "txtOccupancy", "70", "txtUnOccupancy", "78");
            Assert.Equal("Successfully Updated.", page.Alert);
            // IsToDEnabled reads t because the checkbox is posted as it was rendered, still
            // checked.
            Assert.Equal("70 78 t", GroupRow(1, "OccupancyTemp, UnOccupancyTemp, IsToDEnabled"));
            Assert.Contains("Enter UpdateScheduleSetPoint()", File.ReadAllText(strLog).Substring(intLogLength));
        }

        [Fact]
        public void UpdateDbSetPoints_StoresMidTemperaturesAndSpans()
        {
            // DB set points are stored as a midpoint and a span: 76 and 68 give (76 + 68) / 2 = 72
            // and 76 - 68 = 8; 84 and 70 give 77 and 14.
            SchedulerPage page = new SchedulerPage().SelectGroup(2).Click("Button1", "DB_Occupied_Cool_Above_TextBox", "76",
                "DB_Occupied_Heat_below_TextBox", "68", "DB_Unoccupied_Cool_Above_TextBox", "84", "DB_Unoccupied_Heat_below_TextBox", "70");
            Assert.Equal("Successfully Updated.", page.Alert);
            Assert.Equal("72 8 77 14", GroupRow(2, "OccupiedDBTemp, OccupiedDBSpan, UnoccupiedDBTemp, UnoccupiedDBSpan"));
        }

        [Fact]
        public void UpdateMixedSetPoints_StoresWptAndDbSetPoints()
        {
            // Only the occupied DB pair is posted here: 76 and 66 give midpoint 71 and span 10,
            // while the unoccupied pair is expected to stay at 76 and 8.
            SchedulerPage page = new SchedulerPage().SelectGroup(3).Click("Button2", "WPT_Occupied_Setpoint_TextBox", "71",
                "WPT_Unoccupied_Setpoint_TextBox", "79", "WPT_DB_Occupied_Cool_Above_TextBox", "76", "WPT_DB_Occupied_Heat_below_TextBox", "66");
            Assert.Equal("Successfully Updated.", page.Alert);
            Assert.Equal("71 79 71 10 76 8", GroupRow(3, "OccupancyTemp, UnOccupancyTemp, OccupiedDBTemp, OccupiedDBSpan, UnoccupiedDBTemp, UnoccupiedDBSpan"));
        }

        [Fact]
        public void UpdateOutsideANodesLimits_AsksToConfirm_AndStoresOnOK()
        {
            // 88 lies inside the fixed WPT limits of 50 to 90 but above node WPT-101's own range
            // of 60 to 85, so the page asks for confirmation instead of storing.
            SchedulerPage page = new SchedulerPage().Click("btnUpdateSetPoint", "txtOccupancy", "88");
            Assert.Contains("node WPT-101 (60 - 85 °F)", page.Confirm);
            // The confirm prompt works by a script clicking a hidden Confirm_Button, so the test
            // checks that the script and the button both appear under the same client id.
            Assert.Contains("document.getElementById('ctl00_ContentPlaceHolder1_Scheduler1_Confirm_Button').click()", page.Html);
            Assert.Contains("id=\"ctl00_ContentPlaceHolder1_Scheduler1_Confirm_Button\"", page.Html);
            // Nothing is stored while the confirmation is pending; the set point only changes to
            // 88 once Confirm_Button is clicked.
            Assert.Equal("72", GroupRow(1, "OccupancyTemp"));

            page.Click("Confirm_Button");
            Assert.Equal("Successfully Updated.", page.Alert);
            Assert.Equal("88 80", GroupRow(1, "OccupancyTemp, UnOccupancyTemp"));
        }

        [Fact]
        public void WeekDayTab_ShowsTheSavedSchedule_UpdatesIt_AndClearsIt()
        {
            SchedulerPage page = new SchedulerPage().Menu(1);
            // The week-day profile is seeded with two set points, 06:00 at 70 and 18:00 at 78,
            // which the first two rows of the tab show.
            Assert.Equal("06:00 70 18:00 78", string.Join(" ", new[] { "Time0", "Temp0", "Time1", "Temp1" }.Select(s => page.Value("SetPoints1$txt" + s))));

            page.Click("btnUpdateWeekDay", "SetPoints1$txtTime2", "20:00", "SetPoints1$txtTemp2", "75");
            Assert.Equal("Successfully Updated.", page.Alert);
            // The update appends a third point to profile 1 rather than creating a new profile;
            // string_agg orders the points by time.
            Assert.Equal("1: 06:00 70, 18:00 78, 20:00 75", Database.Scalar("SELECT min(ProfileID) || ': ' || string_agg(to_char(SetPointTime, 'HH24:MI') || ' ' || SetPointTemperature, ', ' ORDER BY SetPointTime) " +
                "FROM Profile JOIN ProfileSetPoint USING (ProfileID) WHERE ProfileTypeID = 1"));

            page.Click("btnCancelWeekDay");
            Assert.Equal("Successfully Cleared.", page.Alert);
            Assert.Equal("", page.Value("SetPoints1$txtTime0"));
            // Clearing empties the form and deletes the profile; the test expects no Profile rows
            // left at all.
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Profile"));
        }

        [Fact]
        public void WeekEndTab_SavesASchedule_ShowsItWhenOpenedAgain_AndUpdatesTheSameProfile()
        {
            SchedulerPage page = new SchedulerPage().Menu(2).Click("btnUpdateWeekEnd", "SetPoints2$txtTime0", "07:00", "SetPoints2$txtTemp0", "74");
            Assert.Equal("Successfully Updated.", page.Alert);

            // A fresh page proves the week-end schedule is read back from the database rather than
            // kept in page state.
            page = new SchedulerPage().Menu(2);
            Assert.Equal("07:00 74", page.Value("SetPoints2$txtTime0") + " " + page.Value("SetPoints2$txtTemp0"));
            page.Click("btnUpdateWeekEnd", "SetPoints2$txtTemp0", "76");
            // COUNT(*) of 1 over the joined rows shows that the second save edited the same
            // profile's single set point instead of adding another.
            Assert.Equal("1 76", Database.Scalar("SELECT COUNT(*) || ' ' || max(SetPointTemperature) FROM Profile JOIN ProfileSetPoint USING (ProfileID) WHERE ProfileTypeID = 2"));
        }

        [Fact]
        public void Holidays_AddListDeleteAndPage()
        {
            SchedulerPage page = new SchedulerPage().Menu(3).Click("btnAddHoliday", "txtHolidayDay", "12/25/2026", "txtHolidayRemarks", "Christmas");
            Assert.Equal("Successfully Added.", page.Alert);
            Assert.Equal(new[] { "12/25/2026 Christmas" }, page.Rows);
            // The delete button carries a confirm prompt naming the remarks, with the quotes
            // HTML-encoded as &#39;.
            Assert.Contains("return confirm(&#39;Are you sure you want to delete this record Christmas&#39;)", page.Html);

            page.DeleteRow("12/25/2026");
            Assert.Empty(page.Rows);
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Holiday"));

            // Six holidays are added directly, 2027-01-01 through 2027-01-06, so paging can be
            // tested.
            Database.Execute("INSERT INTO Holiday (NodeGroupID, HolidayDate, Remarks) SELECT 1, DATE '2027-01-01' + i, 'Day ' || i FROM generate_series(0, 5) i");
            // Page$2 is posted as the grid's event argument; the second page holds only the sixth
            // row, so the page size is five and 2027-01-01 + 5 shows as 1/6/2027.
            page = new SchedulerPage().Menu(3).Post(SchedulerPage.Prefix + "gvHoliday", "Page$2");
            Assert.Equal(new[] { "1/6/2027 Day 5" }, page.Rows);
        }

        [Fact]
        public void SpecialDays_AddSelectUpdateCancelAndDelete()
        {
            SchedulerPage page = new SchedulerPage().Menu(4).Click("btnAddSpecialDay", "txtSpecialDay", "7/4/2027", "txtSpecialDayRemarks", "Independence Day",
                "SetPoints3$txtTime0", "08:00", "SetPoints3$txtTemp0", "74");
            Assert.Equal("Successfully Added/Updated.", page.Alert);
            Assert.Equal(new[] { "Independence Day 7/4/2027" }, page.Rows);

            // Select$0 loads the first grid row back into the form and relabels the add button as
            // Update.
            page.Post(SchedulerPage.Prefix + "gvSpecialDay", "Select$0");
            Assert.Equal("Independence Day 7/4/2027 74 Update", string.Join(" ", new[] { "txtSpecialDayRemarks", "txtSpecialDay", "SetPoints3$txtTemp0", "btnAddSpecialDay" }.Select(page.Value)));
            page.Click("btnAddSpecialDay", "txtSpecialDayRemarks", "July 4th", "SetPoints3$txtTemp0", "76");
            Assert.Equal("Successfully Added/Updated.", page.Alert);
            // After the edit there is still one special-day profile with a single set point, now
            // named July 4th and at 76.
            Assert.Equal("1 July 4th 2027-07-04 76", Database.Scalar("SELECT COUNT(*) || ' ' || max(ProfileName) || ' ' || max(SpecialDay) || ' ' || max(SetPointTemperature) " +
                "FROM Profile JOIN ProfileSetPoint USING (ProfileID) WHERE ProfileTypeID = 4"));

            page.Post(SchedulerPage.Prefix + "gvSpecialDay", "Select$0").Click("btnCancelSpecialDay");
            // Cancel clears the remarks and restores the Add label; the leading space comes from
            // the empty remarks joined to the label.
            Assert.Equal(" Add", page.Value("txtSpecialDayRemarks") + " " + page.Value("btnAddSpecialDay"));

            page.DeleteRow("July 4th");
            Assert.Empty(page.Rows);
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Profile WHERE ProfileTypeID = 4"));
        }
        #endregion

        #region Rules
        [Fact]
        public void UncheckingToD_ResetsTheNodesOccupancyState()
        {
            // The null value leaves ToD unchecked; storing that sets IsToDEnabled to f and returns
            // every node's OccState to 0.
            SchedulerPage page = new SchedulerPage().Click("btnUpdateSetPoint", "chkIsToDEnabled", null);
            Assert.Equal("Successfully Updated.", page.Alert);
            Assert.Equal("72 80 f", GroupRow(1, "OccupancyTemp, UnOccupancyTemp, IsToDEnabled"));
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(*) FROM Node WHERE OccState <> 0"));

            // a store that fails is reported as failed, for each group type
            Database.Execute("REVOKE UPDATE ON NodeGroup FROM webclient");
            // The failure may appear as an alert or in the error text, so both are joined before
            // checking the prefix.
            Assert.StartsWith("Failed to Update.", page.Click("btnUpdateSetPoint").Alert + page.Error);
            Assert.StartsWith("Failed to Update.", page.SelectGroup(2).Click("Button1").Alert + page.Error);
            Assert.StartsWith("Failed to Update.", page.SelectGroup(3).Click("Button2").Alert + page.Error);
        }

        [Fact]
        public void FixedLimits_RefuseWithAnError_AndStoreNothing()
        {
            SchedulerPage page = new SchedulerPage().Click("btnUpdateSetPoint", "txtUnOccupancy", "95");
            // 95 is above the fixed WPT upper limit of 90, which no confirmation can override, so
            // the page refuses outright.
            Assert.Equal("Failed to update. Set point 95 °F is outside the WPT limits (50 - 90 °F).", page.Error);

            // Heat below 74 equal to cool above 74 is refused, because heat below must be strictly
            // lower.
            page.SelectGroup(2).Click("Button1", "DB_Occupied_Heat_below_TextBox", "74");
            Assert.Equal("Failed to update. Heat below must be under cool above.", page.Error);
            // With heat below fixed at 70, an unoccupied cool above of 96 breaks the fixed DB
            // upper limit of 95.
            page.Click("Button1", "DB_Occupied_Heat_below_TextBox", "70", "DB_Unoccupied_Cool_Above_TextBox", "96");
            Assert.Equal("Failed to update. Heat below and cool above must be within the DB limits (45 - 95 °F).", page.Error);

            page.SelectGroup(3).Click("Button2", "WPT_Occupied_Setpoint_TextBox", "40");
            Assert.StartsWith("Failed to update. Set point 40 °F is outside the WPT limits", page.Error);
            // ModifiedBy stays null on every group, so none of the refused saves wrote anything.
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(ModifiedBy) FROM NodeGroup"));
        }

        [Fact]
        public void NodeLimits_OfDbAndMixedGroups_AskToConfirm()
        {
            // 89 and 56 fit the fixed DB limits of 45 to 95 but fall outside node DB-202's range
            // of 58 to 88, which prompts for confirmation.
            SchedulerPage page = new SchedulerPage().SelectGroup(2).Click("Button1", "chkIsToDEnabled_DB", "on", "DB_Occupied_Cool_Above_TextBox", "89", "DB_Occupied_Heat_below_TextBox", "56");
            Assert.Contains("node DB-202 (58 - 88 °F)", page.Confirm);

            page.SelectGroup(3).Click("Button2", "chkIsToDEnabled_DB_WPT", "on", "WPT_Unoccupied_Setpoint_TextBox", "86");
            Assert.Contains("node WPT-301 (60 - 85 °F)", page.Confirm);
            // With the WPT value back in range at 78, the DB unoccupied cool-above of 92 exceeds
            // node DB-302's upper limit of 90.
            page.Click("Button2", "chkIsToDEnabled_DB_WPT", "on", "WPT_Unoccupied_Setpoint_TextBox", "78", "WPT_DB_Unoccupied_Cool_Above_TextBox", "92");
            Assert.Contains("node DB-302 (55 - 90 °F)", page.Confirm);
            Assert.Equal(0L, Database.Scalar("SELECT COUNT(ModifiedBy) FROM NodeGroup"));
        }

        [Fact]
        public void HolidayErrors_InvalidDateMissingRemarksAndSecondOnADate()
        {
            // Month 13 and day 45 cannot be parsed, so the add fails before the remarks are
            // checked.
            SchedulerPage page = new SchedulerPage().Menu(3).Click("btnAddHoliday", "txtHolidayDay", "13/45/2026", "txtHolidayRemarks", "Bad");
            Assert.Equal("Failed to Add.Invalid Date", page.Error);
            // Remarks of a single space count as missing.
            page.Click("btnAddHoliday", "txtHolidayDay", "12/25/2026", "txtHolidayRemarks", " ");
            Assert.Equal("Failed to Add. Holiday, remarks are required", page.Error);
            page.Click("btnAddHoliday", "txtHolidayDay", "12/25/2026", "txtHolidayRemarks", "Christmas");
            page.Click("btnAddHoliday", "txtHolidayDay", "12/25/2026", "txtHolidayRemarks", "Again");
            // A second holiday on the same date is refused and the first one stays, so the table
            // holds one row.
            Assert.Equal("Failed to Add. A holiday already exists on 12/25/2026.", page.Error);
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM Holiday"));
        }

        [Fact]
        public void SpecialDayErrors_InvalidDateMissingRemarksSecondOnADateAndBadSetPoints()
        {
            SchedulerPage page = new SchedulerPage().Menu(4).Click("btnAddSpecialDay", "txtSpecialDay", "someday", "txtSpecialDayRemarks", "Bad");
            Assert.Equal("Failed to Add.Invalid Date", page.Error);
            page.Click("btnAddSpecialDay", "txtSpecialDay", "7/4/2027", "txtSpecialDayRemarks", "");
            Assert.Equal("Failed to Add. Special day remarks are required", page.Error);
            page.Click("btnAddSpecialDay", "txtSpecialDay", "7/4/2027", "txtSpecialDayRemarks", "Hot", "SetPoints3$txtTime0", "08:00", "SetPoints3$txtTemp0", "99");
            // Special-day set points are checked against the same fixed WPT limits of 50 to 90.
            Assert.Equal("Failed to Add. Set point 99 °F is outside the WPT limits (50 - 90 °F).", page.Error);
            page.Click("btnAddSpecialDay", "txtSpecialDay", "7/4/2027", "txtSpecialDayRemarks", "Hot", "SetPoints3$txtTime0", "08:00", "SetPoints3$txtTemp0", "");
            // An empty temperature beside a given time is refused as not a number rather than
            // skipped.
            Assert.Equal("Failed to Add. Set point '' is not a number.", page.Error);

            page.Click("btnAddSpecialDay", "txtSpecialDay", "7/4/2027", "txtSpecialDayRemarks", "July 4th", "SetPoints3$txtTemp0", "74");
            // The date is already taken by the July 4th profile, so a second special day is
            // refused and only that one profile remains.
            page.Click("btnAddSpecialDay", "txtSpecialDay", "7/4/2027", "txtSpecialDayRemarks", "Again");
            Assert.Equal("Failed to Add. A special day already exists on 7/4/2027.", page.Error);
            Assert.Equal(1L, Database.Scalar("SELECT COUNT(*) FROM Profile WHERE ProfileTypeID = 4"));
        }

        [Fact]
        public void CelsiusMode_ShowsAndTakesCelsius_AndStoresFahrenheit()
        {
            // Stored values are °F and displayed rounded in °C: 72 °F is 22.2 °C, shown as 22, and
            // 80 °F is 26.7 °C, shown as 27.
            SchedulerPage page = new SchedulerPage(true);
            Assert.Contains("Occupied Setpoint (°C)", page.Html);
            Assert.Equal("22 27", page.Value("txtOccupancy") + " " + page.Value("txtUnOccupancy"));

            page.Click("btnUpdateSetPoint", "txtOccupancy", "21", "txtUnOccupancy", "26");
            Assert.Equal("Successfully Updated.", page.Alert);
            // Entries in °C are converted back before storing: 21 °C is 69.8 °F, stored as 70, and
            // 26 °C is 78.8 °F, stored as 79.
            Assert.Equal("70 79", GroupRow(1, "OccupancyTemp, UnOccupancyTemp"));
            page.Click("btnUpdateSetPoint", "txtOccupancy", "33");
            // 33 °C is 91.4 °F, stored as 91 °F, so the limit check runs in °F and reports the °F
            // value.
            Assert.Equal("Failed to update. Set point 91 °F is outside the WPT limits (50 - 90 °F).", page.Error);

            page.SelectGroup(2);
            Assert.Contains("Cool Above(°C)", page.Html);
            Assert.Equal("23 21", page.Value("DB_Occupied_Cool_Above_TextBox") + " " + page.Value("DB_Occupied_Heat_below_TextBox"));
            // 24 °C and 20 °C become about 75 and 68 °F, so the stored midpoint is 71 and the span
            // 7.
            page.Click("Button1", "DB_Occupied_Cool_Above_TextBox", "24", "DB_Occupied_Heat_below_TextBox", "20");
            Assert.Equal("Successfully Updated.", page.Alert);
            Assert.Equal("71 7", GroupRow(2, "OccupiedDBTemp, OccupiedDBSpan"));

            // A null unoccupied DB temperature must not stop the occupied pair from showing; 71 ±
            // 3.5 °F displays as 24 and 20 °C.
            Database.Execute("UPDATE NodeGroup SET UnoccupiedDBTemp = NULL WHERE NodeGroupID = 2");
            page = new SchedulerPage(true).SelectGroup(2);
            Assert.Equal("24 20", page.Value("DB_Occupied_Cool_Above_TextBox") + " " + page.Value("DB_Occupied_Heat_below_TextBox"));
        }

        [Fact]
        public void DeleteBelowSecurityLevel9_IsRefused()
        {
            Database.Execute("INSERT INTO Holiday (NodeGroupID, HolidayDate, Remarks) VALUES (1, '2026-12-25', 'Christmas'); " +
                "INSERT INTO Profile (NodeGroupID, ProfileTypeID, ProfileName, SpecialDay) VALUES (1, 4, 'July 4th', '2027-07-04')");
            // Here the page opened with true is the one expected to lack level 9, so both delete
            // buttons have no effect.
            SchedulerPage page = new SchedulerPage(true).Menu(3).DeleteRow("12/25/2026");
            page.Menu(4).DeleteRow("July 4th");
            // The inserted holiday survives, and so does the special-day profile beside the seeded
            // week-day profile, giving 1 and 2.
            Assert.Equal("1 2", Database.Scalar("SELECT (SELECT COUNT(*) FROM Holiday) || ' ' || COUNT(*) FROM Profile"));
        }
        #endregion
    }
}
