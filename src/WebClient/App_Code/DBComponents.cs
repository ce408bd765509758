using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

/// <summary>
/// Data layer of the scheduler: reads and writes the node groups, schedules and holidays.
/// Each call opens its own connection and closes it when done, through the provider named by the WPT connection string.
/// </summary>
public class DBComponents
{
    #region Data Access
    /// <summary>
    /// Creates a command on a new connection, its parameters @p0, @p1 ... taking the values in order
    /// </summary>
    /// <param name="strSql">string</param>
    /// <param name="arrValues">object[]</param>
    /// <returns>DbCommand</returns>
    internal static DbCommand CreateCommand(string strSql, params object[] arrValues)
    {
        ConnectionStringSettings objSettings = ConfigurationManager.ConnectionStrings["WPT"];
        DbProviderFactory objFactory = DbProviderFactories.GetFactory(objSettings.ProviderName);
        DbCommand objCommand = objFactory.CreateCommand();
        objCommand.Connection = objFactory.CreateConnection();
        objCommand.Connection.ConnectionString = objSettings.ConnectionString;
        objCommand.CommandText = strSql;
        for (int i = 0; i < arrValues.Length; i++)
        {
            DbParameter objParameter = objCommand.CreateParameter();
            objParameter.ParameterName = "@p" + i;
            objParameter.Value = arrValues[i] ?? DBNull.Value;
            objCommand.Parameters.Add(objParameter);
        }
        return objCommand;
    }

    /// <summary>
    /// Runs a query of one or more SELECTs; each result is a table of the DataSet
    /// </summary>
    internal static DataSet GetDataSet(string strSql, params object[] arrValues)
    {
        DataSet ds = new DataSet();
        using (DbCommand objCommand = CreateCommand(strSql, arrValues))
        using (objCommand.Connection)
        {
            objCommand.Connection.Open();
            using (DbDataReader objReader = objCommand.ExecuteReader())
            {
                do
                {
                    ds.Tables.Add().Load(objReader);
                } while (!objReader.IsClosed);
            }
        }
        return ds;
    }

    /// <summary>
    /// Runs a query and returns its first value, or null
    /// </summary>
    internal static object ExecuteScalar(string strSql, params object[] arrValues)
    {
        using (DbCommand objCommand = CreateCommand(strSql, arrValues))
        using (objCommand.Connection)
        {
            objCommand.Connection.Open();
            return objCommand.ExecuteScalar();
        }
    }

    /// <summary>
    /// Runs statements; on a database error returns false with the reason in strErrMessage
    /// </summary>
    internal static bool ExecuteNonQuery(ref string strErrMessage, string strSql, params object[] arrValues)
    {
        try
        {
            using (DbCommand objCommand = CreateCommand(strSql, arrValues))
            using (objCommand.Connection)
            {
                objCommand.Connection.Open();
                objCommand.ExecuteNonQuery();
            }
            return true;
        }
        catch (DbException ex)
        {
            strErrMessage = ex.Message;
            return false;
        }
    }
    #endregion

    #region Node Group
    /// <summary>
    /// The stored set points of a node group
    /// </summary>
    /// <param name="intNodeGroupID">int</param>
    /// <returns>DataTable</returns>
    public DataTable GetNodeGroupSetPoint(int intNodeGroupID)
    {
        return GetDataSet("SELECT OccupancyTemp, UnOccupancyTemp, OccupiedDBTemp, UnoccupiedDBTemp, OccupiedDBSpan, UnoccupiedDBSpan, IsToDEnabled " +
            "FROM NodeGroup WHERE NodeGroupID = @p0", intNodeGroupID).Tables[0];
    }

    /// <summary>
    /// The node group's details: Tables[0] has NodeGroupID and IsToDEnabled
    /// </summary>
    /// <param name="intNodeGroupID">int</param>
    /// <returns>DataSet</returns>
    public DataSet GetNodeGroupDetailsAndSchedule(int intNodeGroupID)
    {
        return GetDataSet("SELECT NodeGroupID, NodeGroupName, IsToDEnabled FROM NodeGroup WHERE NodeGroupID = @p0", intNodeGroupID);
    }

    /// <summary>
    /// Stores the WPT set points of a node group (°F)
    /// </summary>
    public bool UpdateNodeGroupSetPoint(int intNodeGroupID, int intOccupancy, int intUnOccupancy, string strUserID, int intIsToDEnabled, ref string strErrMessage)
    {
        return ExecuteNonQuery(ref strErrMessage, "UPDATE NodeGroup SET OccupancyTemp = @p1, UnOccupancyTemp = @p2, ModifiedBy = @p3, IsToDEnabled = (@p4 = 1) " +
            "WHERE NodeGroupID = @p0", intNodeGroupID, intOccupancy, intUnOccupancy, strUserID, intIsToDEnabled);
    }

    /// <summary>
    /// Stores the DB set points of a node group: mid temperatures and spans (°F)
    /// </summary>
    public bool UpdateNodeGroupSetPoint_DB(int intNodeGroupID, int intOccupancyTemp, int intUnOccupancyTemp, string strUserID, int intIsToDEnabled, ref string strErrMessage, int intOccupancySpan, int intUnOccupancySpan)
    {
        return ExecuteNonQuery(ref strErrMessage, "UPDATE NodeGroup SET OccupiedDBTemp = @p1, UnoccupiedDBTemp = @p2, ModifiedBy = @p3, IsToDEnabled = (@p4 = 1), " +
            "OccupiedDBSpan = @p5, UnoccupiedDBSpan = @p6 WHERE NodeGroupID = @p0",
            intNodeGroupID, intOccupancyTemp, intUnOccupancyTemp, strUserID, intIsToDEnabled, intOccupancySpan, intUnOccupancySpan);
    }

    /// <summary>
    /// Stores the WPT and the DB set points of a mixed node group (°F)
    /// </summary>
    public bool UpdateNodeGroupSetPoint_Mixed(int intNodeGroupID, int intOccupancy, int intUnOccupancy, string strUserID, int intIsToDEnabled, ref string strErrMessage,
        int intDBOccupancySpan, int intDBUnOccupancySpan, int intDBOccupancyTemp, int intDBUnOccupancyTemp)
    {
        return ExecuteNonQuery(ref strErrMessage, "UPDATE NodeGroup SET OccupancyTemp = @p1, UnOccupancyTemp = @p2, ModifiedBy = @p3, IsToDEnabled = (@p4 = 1), " +
            "OccupiedDBSpan = @p5, UnoccupiedDBSpan = @p6, OccupiedDBTemp = @p7, UnoccupiedDBTemp = @p8 WHERE NodeGroupID = @p0",
            intNodeGroupID, intOccupancy, intUnOccupancy, strUserID, intIsToDEnabled, intDBOccupancySpan, intDBUnOccupancySpan, intDBOccupancyTemp, intDBUnOccupancyTemp);
    }
    #endregion

    #region Profile
    /// <summary>
    /// The set points of a profile: Tables[0] has SetPointTime and SetPointTemperature in time order
    /// </summary>
    /// <param name="intProfileID">int</param>
    /// <returns>DataSet</returns>
    public DataSet GetProfileSetPointData(int intProfileID)
    {
        return GetDataSet("SELECT SetPointTime, SetPointTemperature FROM ProfileSetPoint WHERE ProfileID = @p0 ORDER BY SetPointTime", intProfileID);
    }

    /// <summary>
    /// Removes the node group's profile of a type with its set points
    /// </summary>
    public bool DeleteProfile(int intNodeGroupID, int intProfileTypeID, string strUserID, ref string strMessage)
    {
        return ExecuteNonQuery(ref strMessage, "DELETE FROM Profile WHERE NodeGroupID = @p0 AND ProfileTypeID = @p1", intNodeGroupID, intProfileTypeID);
    }

    /// <summary>
    /// Removes a special day profile with its set points
    /// </summary>
    /// <param name="intProfileID">int</param>
    /// <returns>bool</returns>
    public bool DeleteSpecialday(int intProfileID)
    {
        string strErrMessage = "";
        return ExecuteNonQuery(ref strErrMessage, "DELETE FROM Profile WHERE ProfileID = @p0 AND ProfileTypeID = 4", intProfileID);
    }
    #endregion

    #region Holiday
    /// <summary>
    /// Tables[0]: the node group's holidays; Tables[1]: its special day profiles
    /// </summary>
    /// <param name="intNodeGroupID">int</param>
    /// <returns>DataSet</returns>
    public DataSet GetHolidayAndSpecialDay(int intNodeGroupID)
    {
        return GetDataSet("SELECT HolidayID, HolidayDate, Remarks FROM Holiday WHERE NodeGroupID = @p0 ORDER BY HolidayDate; " +
            "SELECT ProfileID, ProfileName, SpecialDay FROM Profile WHERE NodeGroupID = @p0 AND ProfileTypeID = 4 ORDER BY SpecialDay", intNodeGroupID);
    }

    /// <summary>
    /// Adds a holiday to a node group; a second holiday on the same date is refused
    /// </summary>
    public bool AddHoliday(string strRemarks, DateTime dtHoliday, string strUserID, int intNodeGroupID, ref string strErrMessage)
    {
        if (Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM Holiday WHERE NodeGroupID = @p0 AND HolidayDate = @p1::date", intNodeGroupID, dtHoliday)) > 0)
        {
            strErrMessage = " A holiday already exists on " + dtHoliday.ToShortDateString() + ".";
            return false;
        }
        return ExecuteNonQuery(ref strErrMessage, "INSERT INTO Holiday (NodeGroupID, HolidayDate, Remarks, AddedBy) VALUES (@p0, @p1::date, @p2, @p3)",
            intNodeGroupID, dtHoliday, strRemarks, strUserID);
    }

    /// <summary>
    /// Removes a holiday
    /// </summary>
    /// <param name="intHolidayID">int</param>
    /// <returns>bool</returns>
    public bool DeleteHoliday(int intHolidayID)
    {
        string strErrMessage = "";
        return ExecuteNonQuery(ref strErrMessage, "DELETE FROM Holiday WHERE HolidayID = @p0", intHolidayID);
    }
    #endregion
}
