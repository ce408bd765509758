using System;
using System.Configuration;
using System.Data;
using System.Web;

/// <summary>
/// Business rules of the scheduler: group types, profiles and the set-point limits.
/// The fixed limits are appSettings in °F; a value entered in °C (Session TempUnitF "0") is converted before it is checked.
/// </summary>
public class WPT_BusinessLayer
{
    #region Properties
    /// <summary>
    /// The reason of the last refusal of UpdateProfile
    /// </summary>
    public string ErrorMessage { get; set; }
    /// <summary>
    /// When set, UpdateProfile stores SpecialDay as the profile's date
    /// </summary>
    public bool SpecialDayFlag { get; set; }
    public DateTime SpecialDay { get; set; }
    #endregion

    #region Functions
    /// <summary>
    /// A temperature entered in the session's unit, in °F
    /// </summary>
    /// <param name="intTemp">int</param>
    /// <returns>int</returns>
    private int toFahrenheit(int intTemp)
    {
        if (HttpContext.Current.Session["TempUnitF"].ToString() == "0")
            return (int)Math.Round(intTemp * 1.8) + 32;
        return intTemp;
    }

    private int getLimit(string strKey)
    {
        return int.Parse(ConfigurationManager.AppSettings[strKey]);
    }

    /// <summary>
    /// 0 when all the group's nodes are WPT, 1 all DB, 2 both, -1 when a node has not reported its type
    /// </summary>
    /// <param name="intNodeGroupID">int</param>
    /// <returns>int</returns>
    public int GetGroupType(int intNodeGroupID)
    {
        return Convert.ToInt32(DBComponents.ExecuteScalar("SELECT GroupType FROM NodeGroupType WHERE NodeGroupID = @p0", intNodeGroupID));
    }

    /// <summary>
    /// The group's profile of a type, 0 if none
    /// </summary>
    /// <param name="intProfileType">int</param>
    /// <param name="intNodeGroupID">int</param>
    /// <returns>int</returns>
    public int GetProfileID(int intProfileType, int intNodeGroupID)
    {
        return Convert.ToInt32(DBComponents.ExecuteScalar("SELECT COALESCE(MIN(ProfileID), 0) FROM Profile WHERE ProfileTypeID = @p0 AND NodeGroupID = @p1", intProfileType, intNodeGroupID));
    }

    /// <summary>
    /// Creates (profile ID "0") or updates a profile and replaces its set points.
    /// A group has one week day and one week end profile; a special day's date is SpecialDay, one special day a date.
    /// </summary>
    /// <returns>bool: false with the reason in ErrorMessage</returns>
    public bool UpdateProfile(string strProfileID, string strProfileName, int intProfileType, int intNodeGroupID, DateTime[] arrSetPointTime, string[] arrSetPointTemp, string strUserID)
    {
        ErrorMessage = "";
        int[] arrTemp = new int[arrSetPointTemp.Length];
        for (int i = 0; i < arrSetPointTemp.Length; i++)
        {
            string strErrMsg = "";
            if (!int.TryParse(arrSetPointTemp[i], out arrTemp[i]))
            {
                ErrorMessage = " Set point '" + arrSetPointTemp[i] + "' is not a number.";
                return false;
            }
            arrTemp[i] = toFahrenheit(arrTemp[i]);
            if (!ValidateWPTToFixLimits(arrTemp[i].ToString(), ref strErrMsg, true))
            {
                ErrorMessage = " " + strErrMsg;
                return false;
            }
        }
        int intProfileID = int.Parse(strProfileID);
        if (intProfileID == 0 && intProfileType != 4)
            intProfileID = GetProfileID(intProfileType, intNodeGroupID);
        object objSpecialDay = null;
        if (SpecialDayFlag)
        {
            objSpecialDay = SpecialDay;
            if (Convert.ToInt32(DBComponents.ExecuteScalar("SELECT COUNT(*) FROM Profile WHERE NodeGroupID = @p0 AND ProfileTypeID = 4 AND SpecialDay = @p1::date AND ProfileID <> @p2",
                intNodeGroupID, SpecialDay, intProfileID)) > 0)
            {
                ErrorMessage = " A special day already exists on " + SpecialDay.ToShortDateString() + ".";
                return false;
            }
        }
        if (intProfileID == 0)
        {
            intProfileID = Convert.ToInt32(DBComponents.ExecuteScalar("INSERT INTO Profile (NodeGroupID, ProfileTypeID, ProfileName) VALUES (@p0, @p1, '') RETURNING ProfileID",
                intNodeGroupID, intProfileType));
        }
        string strErrMessage = "";
        bool bResult = DBComponents.ExecuteNonQuery(ref strErrMessage,
            "UPDATE Profile SET ProfileName = @p1, SpecialDay = @p2::date, ModifiedBy = @p3 WHERE ProfileID = @p0; " +
            "DELETE FROM ProfileSetPoint WHERE ProfileID = @p0; " +
            "INSERT INTO ProfileSetPoint SELECT @p0, t, v FROM unnest(@p4::timestamp[], @p5::int[]) AS s(t, v)",
            intProfileID, strProfileName, objSpecialDay, strUserID, arrSetPointTime, arrTemp);
        ErrorMessage = strErrMessage;
        return bResult;
    }
    #endregion

    #region Validation
    /// <summary>
    /// Checks a WPT set point against the fixed WPT limits
    /// </summary>
    /// <param name="strTemp">string: the set point</param>
    /// <param name="strErrMsg">string: the reason when it is refused</param>
    /// <param name="bFahrenheit">bool: true when strTemp is in °F already, else it is in the session's unit</param>
    /// <returns>bool</returns>
    public bool ValidateWPTToFixLimits(string strTemp, ref string strErrMsg, bool bFahrenheit)
    {
        int intTemp = 0;
        if (!int.TryParse(strTemp, out intTemp))
        {
            strErrMsg = "Set point '" + strTemp + "' is not a number.";
            return false;
        }
        if (!bFahrenheit)
            intTemp = toFahrenheit(intTemp);
        if (intTemp < getLimit("WPTMinSetPoint") || intTemp > getLimit("WPTMaxSetPoint"))
        {
            strErrMsg = "Set point " + intTemp + " °F is outside the WPT limits (" + getLimit("WPTMinSetPoint") + " - " + getLimit("WPTMaxSetPoint") + " °F).";
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks a DB heat-below/cool-above pair against the fixed DB limits; heat-below must be under cool-above
    /// </summary>
    public bool ValidateDBToFixLimits(int intHeatBelow, int intCoolAbove, ref string strErrMsg)
    {
        intHeatBelow = toFahrenheit(intHeatBelow);
        intCoolAbove = toFahrenheit(intCoolAbove);
        if (intHeatBelow < getLimit("DBMinSetPoint") || intCoolAbove > getLimit("DBMaxSetPoint"))
        {
            strErrMsg = "Heat below and cool above must be within the DB limits (" + getLimit("DBMinSetPoint") + " - " + getLimit("DBMaxSetPoint") + " °F).";
            return false;
        }
        if (intHeatBelow >= intCoolAbove)
        {
            strErrMsg = "Heat below must be under cool above.";
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks a set point against the own limits of every node of the group
    /// </summary>
    /// <returns>bool: false with a message that asks whether to go on anyway</returns>
    public bool ValidateSetTemp(int intNodeGroupID, string strTemp, ref string strErrMsg)
    {
        int intTemp = toFahrenheit(int.Parse(strTemp));
        return validateNodeLimits(intNodeGroupID, 0, "", intTemp, intTemp, ref strErrMsg);
    }

    /// <summary>
    /// Checks a DB heat-below/cool-above pair against the own limits of the group's DB nodes
    /// </summary>
    /// <param name="intNodeGroupID">int</param>
    /// <param name="intNodeID">int: one DB node, or 0 for all of the group's</param>
    /// <param name="intHeatBelow">int</param>
    /// <param name="intCoolAbove">int</param>
    /// <param name="intSetpoint">int: the mid set point (°F)</param>
    /// <param name="intSetpointToD">int: the mid set point that ToD gives the nodes (°F)</param>
    /// <param name="strErrMsg">string: a message that asks whether to go on anyway</param>
    /// <returns>bool</returns>
    public bool ValidateDBSetpointToLimits(int intNodeGroupID, int intNodeID, int intHeatBelow, int intCoolAbove, ref int intSetpoint, ref int intSetpointToD, ref string strErrMsg)
    {
        intHeatBelow = toFahrenheit(intHeatBelow);
        intCoolAbove = toFahrenheit(intCoolAbove);
        intSetpoint = (intHeatBelow + intCoolAbove) / 2;
        intSetpointToD = intSetpoint;
        return validateNodeLimits(intNodeGroupID, intNodeID, "DB", intHeatBelow, intCoolAbove, ref strErrMsg);
    }

    /// <summary>
    /// Checks that intLow and intHigh are inside the own limits of the group's nodes (of one ID and type, where given)
    /// </summary>
    private bool validateNodeLimits(int intNodeGroupID, int intNodeID, string strNodeType, int intLow, int intHigh, ref string strErrMsg)
    {
        DataTable table = DBComponents.GetDataSet("SELECT NodeName, MinSetPoint, MaxSetPoint FROM Node WHERE NodeGroupID = @p0 AND (@p1 = 0 OR NodeID = @p1) " +
            "AND (@p2 = '' OR NodeType = @p2) AND (@p3 < MinSetPoint OR @p4 > MaxSetPoint) ORDER BY NodeID",
            intNodeGroupID, intNodeID, strNodeType, intLow, intHigh).Tables[0];
        if (table.Rows.Count == 0)
            return true;
        strErrMsg = "The set point is outside the limits of node " + table.Rows[0]["NodeName"] + " (" + table.Rows[0]["MinSetPoint"] + " - " +
            table.Rows[0]["MaxSetPoint"] + " °F). Do you want to update anyway?";
        return false;
    }

    /// <summary>
    /// Sets the occupancy state of the group's nodes
    /// </summary>
    public bool UpdateOccState(int intOccState, int intNodeGroupID)
    {
        string strErrMessage = "";
        return DBComponents.ExecuteNonQuery(ref strErrMessage, "UPDATE Node SET OccState = @p0 WHERE NodeGroupID = @p1", intOccState, intNodeGroupID);
    }
    #endregion
}
