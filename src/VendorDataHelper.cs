/*
 * Wraps SQL Server stored procedures for vendor, promotion, question, lead, event and login data,
 * so callers get DataTables, counts, ids or success flags instead of ADO.NET objects. Each data
 * method clears the shared error state, builds a typed SqlParameter array and runs one stored
 * procedure through the ocSql helper. Row-returning methods open a connection themselves, copy
 * each reader row into a DataTable with fixed column names, and close the connection in finally;
 * scalar and non-query methods pass a connection string and let the helper manage the connection.
 * On any exception the method sets ErrorFlag, writes a prefixed message to ErrorLog and returns
 * null, 0, false or a default date, so callers must check ErrorFlag after each call.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Core;
using Common;

namespace Vendor
{
    /// <summary>
    /// Summary description for VendorDataHelper
    /// </summary>
    class VendorDataHelper
    {
        /// <summary>
        /// The helper used for every database call here; it is created once in the constructor and
        /// reused by all methods, both for opening and closing connections and for executing
        /// procedures.
        /// </summary>
        ClsSQLHelper ocSql;


        /// <summary>
        /// clear error parameter
        /// </summary>
        public void ClearErrors()
        {
            // Called as the first step of every data method, so ErrorFlag and ErrorLog describe
            // only the most recent call on this instance; a caller that makes two calls and then
            // checks the flag sees the second call's outcome only.
            cErrorFlag = false;
            cErrorLog = string.Empty;
        }


        /// <summary>
        /// Set to true by any data method's catch block and reset by ClearErrors; it is instance
        /// state shared by all methods, so interleaved calls on one instance overwrite each other's
        /// result.
        /// </summary>
        private bool cErrorFlag;
        /// <summary>
        /// Gets or sets the error flag.
        /// </summary>
        /// <value>The error flag.</value>
        public bool ErrorFlag
        {
            // A failed call still returns an ordinary-looking value (null table, 0, false or a
            // default date), so reading this flag is the only reliable way to tell failure from an
            // empty or zero result.
            get { return cErrorFlag; }
            // Setting it from outside has no other effect; the next data call resets it through
            // ClearErrors anyway.
            set { cErrorFlag = value; }
        }


        /// <summary>
        /// Holds a short method prefix followed by the exception message from the last failed call,
        /// or an empty string after ClearErrors; it starts as null until the first call clears it.
        /// </summary>
        private string cErrorLog;
        /// <summary>
        /// Gets or sets the error log.
        /// </summary>
        /// <value>The error log.</value>
        public string ErrorLog
        {
            // Only the last failure is kept, because each catch assigns rather than appends.
            get { return cErrorLog; }
            set { cErrorLog = value; }
        }
        
        
        /// <summary>
        /// The constructor only creates the SQL helper; no connection is opened until a data method
        /// runs.
        /// </summary>
        public VendorDataHelper()
        {
            ocSql = new ClsSQLHelper();
        }

        /// <summary>
        /// Returns one row per record from sp_GetVendorFromToRangeByCQueId with From_Range and
        /// To_Range string columns; an unknown id yields an empty table, a failure yields null.
        /// </summary>
        public DataTable GetVendorFromToRangeByCQueId(int vQueId)
        {
            // Declared outside the try so the finally block can still see it; it remains null if
            // opening the connection throws, and that null is what gets handed to the close call.
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                // DataColumn objects created without a type default to string, so numeric range
                // values from the reader are stored as their text form.
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("From_Range"));
                DT.Columns.Add(new DataColumn("To_Range"));

                String cmdText = "sp_GetVendorFromToRangeByCQueId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@CQueId", SqlDbType.BigInt);
                param[0].Value = vQueId;

                // A connection is opened here rather than passing a connection string, because the
                // data reader streams rows over this open connection and needs it until the loop
                // ends.
                connection = ocSql.OpenDatabaseConnection();
                // The single element array binds @CQueId as BigInt; the int argument widens
                // without loss.
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The reader indexer first looks for an exact column name and then falls back
                    // to a case-insensitive match, so the mixed casing of from_range and To_range
                    // still finds the columns returned by the procedure.
                    DT.Rows.Add(DR["from_range"], DR["To_range"]);
                }
                // Closing the reader before returning releases the connection for the close call
                // in finally; if Read or Rows.Add throws, control skips this line and goes
                // straight to the catch.
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                // Any exception, whether from opening, executing or copying rows, lands here; the
                // partly filled table is discarded and null is returned instead.
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorFromToRangeByCQueId :" + ex.Message;
                return null;
            }
            finally
            {
                // Runs on both the success and failure paths, so the connection opened above is
                // handed back to the helper even when the method returns null.
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Lists promotions for a vendor that sp_GetValidPromotiondataByVenderId treats as valid on
        /// today's date, as seven string columns; the procedure decides validity, the code only
        /// supplies the vendor id and date.
        /// </summary>
        public DataTable GetValidPromotiondataByVenderId(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {

                // Clearing errors inside the try means even an exception from building the table
                // is reported through ErrorFlag.
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("PromoName"));
                DT.Columns.Add(new DataColumn("PromoType"));
                DT.Columns.Add(new DataColumn("ValidTill"));
                DT.Columns.Add(new DataColumn("Discount"));
                DT.Columns.Add(new DataColumn("ImageName"));
                DT.Columns.Add(new DataColumn("Description"));

                String cmdText = "sp_GetValidPromotiondataByVenderId";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@Date", SqlDbType.DateTime);
                // Only the date part of the current time is formatted, so a call made at 14:30
                // sends midnight of the same day; the string is converted to DateTime when the
                // command runs.
                param[1].Value = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd");

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Values are placed by position, so this argument order must match the column
                    // order added above: reader Promo_Name goes to PromoName, Image_Name to
                    // ImageName, and so on; reordering either list silently shifts data into the
                    // wrong column.
                    DT.Rows.Add(DR["Id"],
                                DR["Promo_Name"],
                                DR["Promo_Type"],
                                DR["Valid_Till"],
                                DR["Discount"],
                                DR["Image_Name"],
                                DR["Description"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetValidPromotiondataByVenderId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Runs sp_CheckVendor3Step for a vendor and category and returns its first scalar value as
        /// an int; 0 is also the failure value, so callers must read ErrorFlag to tell the two
        /// apart.
        /// </summary>
        public int CheckVendor3Step(int vVendorId, int vCategoryId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_CheckVendor3Step";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[1].Value = vCategoryId;

                // Uses the connection-string overload, leaving connection handling to the helper.
                // Convert.ToInt32 turns a null result into 0 and throws on DBNull or a non-numeric
                // value, which the catch then reports with a return of 0.
                int FS = Convert.ToInt32(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));
                return FS;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_CheckVendor3Step :" + ex.Message;
                // A return of 0 with ErrorFlag set means the check failed, not that the check
                // answered zero.
                return 0;
            }
        }

        /// <summary>
        /// Returns the count reported by sp_GetValidPromByVenderId for the vendor as of today's
        /// date, with 0 both for no promotions and for a failed call.
        /// </summary>
        public int GetValidPromCountByVenderId(int vVendorId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_GetValidPromByVenderId";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@Date", SqlDbType.DateTime);
                // As in the promotion list query, the time of day is dropped and midnight of today
                // is sent, so the count and the list use the same cut-off date.
                param[1].Value = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd");

                // The scalar result is converted to int; a value beyond the int range throws and
                // is reported as a failure with 0.
                int Promotion = Convert.ToInt32(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));
                return Promotion;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetValidPromCountByVenderId :" + ex.Message;
                return 0;
            }
        }


        /// <summary>
        /// Reads the vendor address from sp_GetVendorAddrDataByVendorId into eight string columns;
        /// one row is expected per vendor, but every row the procedure returns is copied.
        /// </summary>
        public DataTable GetVendorAddrDataByVendorId(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                // Latitude and Logitude are kept as text here, so callers must parse them before
                // any arithmetic.
                DT.Columns.Add(new DataColumn("Latitude"));

                String cmdText = "sp_GetVendorAddrDataByVendorId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Reader names with underscores map by position onto the table names without
                    // them, e.g. Building_Name to BuildingName; PostTown, PostCode and the
                    // coordinates use the same names on both sides.
                    DT.Rows.Add(DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorAddrDataByVendorId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns the vendor's profile and service-area fields from sp_GetVendorDetailsByVendorId
        /// as ten string columns, including Distance and DistanceType alongside names and contact
        /// data.
        /// </summary>
        public DataTable GetVendorDetailsByVendorId(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                // The column names here, including ComanyName and Logitude as spelled, are what
                // callers index by, so renaming one breaks every caller that reads it.
                DT.Columns.Add(new DataColumn("ComanyName"));
                DT.Columns.Add(new DataColumn("FirstName"));
                DT.Columns.Add(new DataColumn("LastName"));
                DT.Columns.Add(new DataColumn("CategoryId"));
                DT.Columns.Add(new DataColumn("MobileNo"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("Distance"));
                DT.Columns.Add(new DataColumn("DistanceType"));
                // Latitude is added before Logitude in this table, the reverse of the address
                // tables, and the reader values below follow the same order.
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Logitude"));

                String cmdText = "sp_GetVendorDetailsByVendorId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Ten values for ten columns; a missing reader column name throws
                    // IndexOutOfRangeException, which the catch turns into a null result.
                    DT.Rows.Add(DR["Comany_Name"],
                                DR["First_Name"],
                                DR["Last_Name"],
                                DR["Category_Id"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Distance"],
                                DR["DistanceType"],
                                DR["Latitude"],
                                DR["Logitude"]
                               );
                }
                DR.Close();


                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorDetailsByVendorId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Saves a vendor's service radius and centre point through sp_AddUpdVendorServiceArea,
        /// stamped with the current time; returns true once the helper finishes without throwing.
        /// </summary>
        public bool AddUpdVendorServiceArea(int vVendorId, decimal vDistance, int vDistanceType, string vLogitude, string vLatitude)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_AddUpdVendorServiceArea";

                SqlParameter[] param = new SqlParameter[6];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@Distance", SqlDbType.Decimal);
                // Precision 10 and scale 2 describe a decimal(10,2) value, which holds at most
                // 99999999.99; a larger distance cannot be represented and the call fails.
                param[1].Precision = 10;
                param[1].Scale = 2;
                param[1].Value = vDistance;

                // DistanceType is sent as BigInt from the int argument; what each number means is
                // decided by the procedure.
                param[2] = new SqlParameter("@DistanceType", SqlDbType.BigInt);
                param[2].Value = vDistanceType;

                param[3] = new SqlParameter("@Logitude", SqlDbType.Float);
                // The coordinates arrive as strings but are bound as Float, so they are converted
                // when the command runs; text that does not parse as a number makes the call throw
                // and return false.
                param[3].Value = vLogitude;

                param[4] = new SqlParameter("@Latitude", SqlDbType.Float);
                param[4].Value = vLatitude;

                param[5] = new SqlParameter("@CurrDate", SqlDbType.DateTime);
                // Here the full time of day is kept in the timestamp, unlike the date-only filters
                // used by the promotion queries.
                param[5].Value = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");

                // Uses the connection-string overload; the helper opens and closes its own
                // connection for non-query calls.
                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                // True only means no exception reached this method; the number of rows affected is
                // not checked.
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateVendorLeadsStatus :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns Id and Star pairs from sp_GetStarByVendorId for one vendor; an empty table means
        /// the procedure returned no rows, null means the call failed.
        /// </summary>
        public DataTable GetStarDataByVendorId(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("Star"));
                // The procedure name differs from the method name; the method name is only the C#
                // entry point.
                String cmdText = "sp_GetStarByVendorId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Both values are stored as strings, so a numeric star value must be parsed by
                    // the caller before averaging or comparing.
                    DT.Rows.Add(DR["Id"], DR["Star"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetStarDataByVendorId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns the vendor ids chosen by sp_GetVenIdByReqIdAndAnsId for a set of answer ids, a
        /// question and a category, as one string column.
        /// </summary>
        public DataTable GetVenIdByReqIdAndAnsId(string vAnsIds, int vQueId, int vCateId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));

                String cmdText = "sp_GetVenIdByReqIdAndAnsId";

                SqlParameter[] param = new SqlParameter[3];

                // No size is given, so the parameter size is taken from the length of the string
                // value; the answer ids travel as one text value, and how they are split is up to
                // the procedure.
                param[0] = new SqlParameter("@AnsIds", SqlDbType.NVarChar);
                param[0].Value = vAnsIds;

                // The question id comes second in the parameter array even though it is the second
                // method argument; parameters are matched by name, so array order does not affect
                // binding.
                param[1] = new SqlParameter("@QueId", SqlDbType.BigInt);
                param[1].Value = vQueId;

                param[2] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[2].Value = vCateId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Only the VendorId column is copied; duplicates returned by the procedure are
                    // kept as separate rows.
                    DT.Rows.Add(DR["VendorId"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVenIdByReqIdAndAnsId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns vendor ids from sp_GetVenIdByRange whose stored range fits the from and to
        /// values for a question and category.
        /// </summary>
        public DataTable GetVendorIdsByRange(int vFRange, int vTRange, int vQueId, int vCateId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));

                String cmdText = "sp_GetVenIdByRange";

                SqlParameter[] param = new SqlParameter[4];

                // The array lists the question id first even though the signature starts with the
                // range bounds; binding is by parameter name, so the array order is free.
                param[0] = new SqlParameter("@QueId", SqlDbType.BigInt);
                param[0].Value = vQueId;

                // The range bounds are Int, not BigInt like the ids, so they keep the full range
                // of the int arguments.
                param[1] = new SqlParameter("@FRange", SqlDbType.Int);
                param[1].Value = vFRange;

                param[2] = new SqlParameter("@TRange", SqlDbType.Int);
                param[2].Value = vTRange;

                param[3] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[3].Value = vCateId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["VendorId"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorIdsByRange:" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Reads question map rows for a parent question through sp_GetCQuesMapByParentId and
        /// renames each column with a P prefix in the table.
        /// </summary>
        public DataTable GetCQuesMapByParentId(int vParentId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("PCQueId"));
                DT.Columns.Add(new DataColumn("PCQuestion"));
                DT.Columns.Add(new DataColumn("PCQuestionFlag"));
                DT.Columns.Add(new DataColumn("PCParentId"));
                DT.Columns.Add(new DataColumn("PVQueId"));
                DT.Columns.Add(new DataColumn("PVQuestion"));
                DT.Columns.Add(new DataColumn("PVQuestionFlag"));
                DT.Columns.Add(new DataColumn("PVParentId"));

                String cmdText = "sp_GetCQuesMapByParentId";

                SqlParameter[] param = new SqlParameter[1];

                // The parameter is named @qId although the argument is a parent id; the procedure
                // defines which column it matches.
                param[0] = new SqlParameter("@qId", SqlDbType.BigInt);
                param[0].Value = vParentId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Each reader column goes to the P-prefixed column in the same position, e.g.
                    // CQueId to PCQueId and VParentId to PVParentId, so the result can sit beside
                    // the unprefixed table from GetCQuestionMapByCateId without name clashes.
                    DT.Rows.Add(DR["CQueId"],
                                DR["CQuestion"],
                                DR["CQuestionFlag"],
                                DR["CParentId"],
                                DR["VQueId"],
                                DR["VQuestion"],
                                DR["VQuestionFlag"],
                                DR["VParentId"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // The prefix written to ErrorLog is the one this catch sets, which is what a
                // caller sees when matching on ErrorLog.
                cErrorLog = "DB_GetParentCQuesMapByCateId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns question map rows for a category from sp_GetCQuesMapByCatId, keeping the reader
        /// column names unchanged in the table.
        /// </summary>
        public DataTable GetCQuestionMapByCateId(int vCategoryId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                // Same eight columns as the parent-id map but without the P prefix; code that
                // reads both maps must use the right set of names.
                DT.Columns.Add(new DataColumn("CQueId"));
                DT.Columns.Add(new DataColumn("CQuestion"));
                DT.Columns.Add(new DataColumn("CQuestionFlag"));
                DT.Columns.Add(new DataColumn("CParentId"));
                DT.Columns.Add(new DataColumn("VQueId"));
                DT.Columns.Add(new DataColumn("VQuestion"));
                DT.Columns.Add(new DataColumn("VQuestionFlag"));
                DT.Columns.Add(new DataColumn("VParentId"));

                String cmdText = "sp_GetCQuesMapByCatId";

                SqlParameter[] param = new SqlParameter[1];

                // The category id is bound to @catId as BigInt.
                param[0] = new SqlParameter("@catId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["CQueId"],
                                DR["CQuestion"],
                                DR["CQuestionFlag"],
                                DR["CParentId"],
                                DR["VQueId"],
                                DR["VQuestion"],
                                DR["VQuestionFlag"],
                                DR["VParentId"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetCQuestionMapByCateId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Lists leads for a vendor from sp_GetVendorLead, with the event date reformatted as text
        /// and the user's first and last names joined into one column.
        /// </summary>
        public DataTable GetVendorLeadsData(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorLeadId"));
                DT.Columns.Add(new DataColumn("UserId"));
                DT.Columns.Add(new DataColumn("EventDate"));
                DT.Columns.Add(new DataColumn("GuestCount"));
                DT.Columns.Add(new DataColumn("UserName"));

                String cmdText = "sp_GetVendorLead";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Rows.Add takes values by position, so the leads id from VendorLeadsId lands
                    // in VendorLeadId, the first column.
                    DT.Rows.Add(DR["VendorLeadsId"],
                                DR["user_id"],
                                Convert.ToDateTime(DR["Event_date"]).ToString("dd-MM-yyyy"),
                                DR["guest_count"],
                                DR["firstname"] + " " + DR["lastname"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = " :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns the scalar from sp_CheckRecord for a vendor and a date range, with both bounds
        /// reduced to whole days; 0 is both a possible answer and the failure value.
        /// </summary>
        public int CheckRecordExists(int vVendorId, DateTime vFromDate, DateTime vTodate)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_CheckRecord";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@Fdate", SqlDbType.DateTime);
                // Convert.ToDateTime on a DateTime returns it unchanged; the format then drops the
                // time, so a from-date at 18:00 is sent as midnight of that day.
                param[1].Value = Convert.ToDateTime(vFromDate).ToString("yyyy-MM-dd");

                param[2] = new SqlParameter("@Tdate", SqlDbType.DateTime);
                // The to-date is also cut to midnight, so a record later on the last day falls
                // after the bound unless the procedure widens it.
                param[2].Value = Convert.ToDateTime(vTodate).ToString("yyyy-MM-dd");

                int FS = Convert.ToInt32(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));
                return FS;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_CheckRecordExists :" + ex.Message;
                return 0;
            }
        }
        /// <summary>
        /// Sets a lead's status through sp_UpdateVendorLeadsStatus, recording the user and the
        /// current time; returns true when the helper does not throw.
        /// </summary>
        public bool UpdateVendorLeadsStatus(int VendorLeadsId, int vVendorId, int vStatus, int vUserId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_UpdateVendorLeadsStatus";

                SqlParameter[] param = new SqlParameter[5];

                param[0] = new SqlParameter("@VendorLeadsId", SqlDbType.BigInt);
                param[0].Value = VendorLeadsId;

                param[1] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[1].Value = vVendorId;

                param[2] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[2].Value = vUserId;

                // TinyInt holds 0 to 255, so a status outside that range cannot be stored and the
                // call fails with false.
                param[3] = new SqlParameter("@Status", SqlDbType.TinyInt);
                param[3].Value = vStatus;

                param[4] = new SqlParameter("@CurrDate", SqlDbType.DateTime);
                // The update time is taken from the web server clock at call time, not from the
                // database.
                param[4].Value = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateVendorLeadsStatus :" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Inserts a lead through sp_AddVendorLeads with vendor, user, event date, status, guest
        /// count and creation time.
        /// </summary>
        public bool AddVendorLeads(int vVendorId, DateTime vEventDate, int vStatus, int vUserId, int vGuestCount)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_AddVendorLeads";

                SqlParameter[] param = new SqlParameter[6];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[1].Value = vUserId;

                param[2] = new SqlParameter("@EventDate", SqlDbType.DateTime);
                // The event date is sent without its time of day, so any time the caller set is
                // lost.
                param[2].Value = Convert.ToDateTime(vEventDate).ToString("yyyy-MM-dd");

                param[3] = new SqlParameter("@Status", SqlDbType.TinyInt);
                // The status is bound as TinyInt, so the same 0 to 255 range applies as in the
                // status update.
                param[3].Value = vStatus;

                param[4] = new SqlParameter("@CurrDate", SqlDbType.DateTime);
                param[4].Value = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");

                // The guest count is Int and is passed as given; negative values are not rejected
                // here.
                param[5] = new SqlParameter("@GuestCount", SqlDbType.Int);
                param[5].Value = vGuestCount;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_AddVendorLeads :" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Returns availability rows for a vendor between two dates from sp_GetVendorAvailability,
        /// each joined with the vendor's contact and address fields, as sixteen string columns.
        /// </summary>
        public DataTable GetVendorAvailability(int vVendorId, DateTime vFdate, DateTime vTDate)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("FromDate"));
                DT.Columns.Add(new DataColumn("ToDate"));
                DT.Columns.Add(new DataColumn("Status"));
                // These columns keep the database names with underscores, unlike most other tables
                // here, so callers index them as Vendor_Email, Comany_Name and so on.
                DT.Columns.Add(new DataColumn("Vendor_Email"));
                DT.Columns.Add(new DataColumn("Comany_Name"));
                DT.Columns.Add(new DataColumn("WebSite"));
                DT.Columns.Add(new DataColumn("Mobile_No"));
                DT.Columns.Add(new DataColumn("Country_Code"));
                DT.Columns.Add(new DataColumn("Building_Name"));
                DT.Columns.Add(new DataColumn("Building_Road"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Vendor_Image"));

                String cmdText = "sp_GetVendorAvailability";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@FromDate", SqlDbType.DateTime);
                // Unlike most methods here the DateTime values are passed as they are, so any time
                // of day the caller supplies reaches the procedure unchanged.
                param[1].Value = vFdate;

                param[2] = new SqlParameter("@ToDate", SqlDbType.DateTime);
                param[2].Value = vTDate;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The lowercase reader names id, from_date, to_date and avail_status map to
                    // Id, FromDate, ToDate and Status by position; avail_status is the only one
                    // whose name changes meaning.
                    DT.Rows.Add(DR["id"],
                                DR["from_date"],
                                DR["to_date"],
                                DR["avail_status"],
                                DR["Vendor_Email"],
                                DR["Comany_Name"],
                                DR["WebSite"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Vendor_Image"]);
                }
                DR.Close();


                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorAvailability :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Stores an availability period with a status for a vendor through
        /// sp_AddVendorAvailability, stamping the user and current time.
        /// </summary>
        public bool AddVendorAvailability(int vVendorId, DateTime vFromDate, DateTime vToDate, int vStatus, int vUserId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_AddVendorAvailability";

                SqlParameter[] param = new SqlParameter[6];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@FromDate", SqlDbType.DateTime);
                // Both bounds are reduced to whole days before sending, so a period always starts
                // and ends at midnight of the given days.
                param[1].Value = Convert.ToDateTime(vFromDate).ToString("yyyy-MM-dd");

                param[2] = new SqlParameter("@ToDate", SqlDbType.DateTime);
                param[2].Value = Convert.ToDateTime(vToDate).ToString("yyyy-MM-dd");

                // The availability status is TinyInt, limited to 0 to 255.
                param[3] = new SqlParameter("@AvailStatus", SqlDbType.TinyInt);
                param[3].Value = vStatus;

                param[4] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[4].Value = vUserId;

                param[5] = new SqlParameter("@CurrDate", SqlDbType.DateTime);
                param[5].Value = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_ AddVendorAvailability :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the vendor's reviews from sp_GetVendorRevDataByVendorId with message, star,
        /// reviewer name and creation time as strings.
        /// </summary>
        public DataTable GetVendorRevDataByVendorId(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("SendRevReqId"));
                DT.Columns.Add(new DataColumn("Message"));
                DT.Columns.Add(new DataColumn("Star"));
                DT.Columns.Add(new DataColumn("Name"));
                DT.Columns.Add(new DataColumn("Date"));

                String cmdText = "sp_GetVendorRevDataByVendorId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // CreatedOn is copied into the Date column as text in whatever form the
                    // DateTime's string conversion produces, not in a fixed format like the lead
                    // dates.
                    DT.Rows.Add(DR["id"],
                                DR["SendRevReqId"],
                                DR["Message"],
                                DR["Star"],
                                DR["Name"],
                                DR["CreatedOn"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorRevDataByVendorId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Inserts a review linked to a send-request id through sp_AddVendorReview and stamps it
        /// with the current time.
        /// </summary>
        public bool AddVendorReview(int vSendRevReqId, string vMessage, decimal vStar, string vName, int vUserId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_AddVendorReview";

                SqlParameter[] param = new SqlParameter[6];

                param[0] = new SqlParameter("@SendRevReqId", SqlDbType.BigInt);
                param[0].Value = vSendRevReqId;

                // The message is bound as Text, which has no declared length, so long messages are
                // not cut on the client side.
                param[1] = new SqlParameter("@Message", SqlDbType.Text);
                param[1].Value = vMessage;

                // The star value is a Decimal parameter without precision or scale set, so those
                // are inferred from the decimal value itself.
                param[2] = new SqlParameter("@Star", SqlDbType.Decimal);
                param[2].Value = vStar;

                // With no size given, the name's parameter size is taken from the string length.
                param[3] = new SqlParameter("@Name", SqlDbType.NVarChar);
                param[3].Value = vName;

                param[4] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[4].Value = vUserId;

                param[5] = new SqlParameter("@CurrDate", SqlDbType.DateTime);
                param[5].Value = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_AddVendorReview :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Updates the send date of a review request through sp_UpdateSendStatusAndDate, keeping
        /// the time of day the caller passes.
        /// </summary>
        public bool UpdateSendStatusAndDate(int vSendRevReqId, DateTime vSendDate, int vVendorId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_UpdateSendStatusAndDate";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@SendRevReqId", SqlDbType.BigInt);
                param[0].Value = vSendRevReqId;

                param[1] = new SqlParameter("@Send_Date", SqlDbType.DateTime);
                // The full date and time are formatted here, unlike the date-only filters; the
                // string is converted back to DateTime when the command runs.
                param[1].Value = Convert.ToDateTime(vSendDate).ToString("yyyy-MM-dd HH:mm:ss");

                param[2] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[2].Value = vVendorId;
             
                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateSendStatusAndDate :" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Creates a review request through sp_AddSendReviewRequest and returns the id that the
        /// procedure selects as its scalar result, or 0 on failure.
        /// </summary>
        public int AddSendReviewRequest(string vEmailIds, string vMsg, int vVendorId, DateTime vCurrDate, int vUserId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_AddSendReviewRequest";

                SqlParameter[] param = new SqlParameter[7];

                // All recipient addresses go in one Text value; any splitting into single
                // addresses is left to the procedure.
                param[0] = new SqlParameter("@Email_Ids", SqlDbType.Text);
                param[0].Value = vEmailIds;

                param[1] = new SqlParameter("@Message", SqlDbType.Text);
                param[1].Value = vMsg;

                param[2] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[2].Value = vVendorId;

                param[3] = new SqlParameter("@Send_Status", SqlDbType.TinyInt);
                // Every new request starts with send status 0; the later send-date update is the
                // call that records a send.
                param[3].Value = 0;

                param[4] = new SqlParameter("@Send_Date", SqlDbType.DateTime);
                // A fixed placeholder send date is written on creation; it is parsed from a
                // constant string and reformatted before binding.
                param[4].Value = Convert.ToDateTime("1900-01-01").ToString("yyyy-MM-dd HH:mm:ss");

                param[5] = new SqlParameter("@CreatedBy", SqlDbType.BigInt);
                param[5].Value = vUserId;

                param[6] = new SqlParameter("@CreatedOn", SqlDbType.DateTime);
                // The creation time comes from the caller's vCurrDate argument, not from the
                // server clock, so callers control the stamp.
                param[6].Value = Convert.ToDateTime(vCurrDate).ToString("yyyy-MM-dd HH:mm:ss");

                // The scalar is converted to int; a null result becomes 0, which is
                // indistinguishable from the failure return except through ErrorFlag.
                int ReqId = Convert.ToInt32(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));
                return ReqId;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_AddSendReviewRequest :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Returns one page of a vendor's promotions from sp_GetPromotionData, using the same seven
        /// columns as the valid-promotion query.
        /// </summary>
        public DataTable GetPromotionData(int vVendorId, int vPageNo, int vLimit)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("PromoName"));
                DT.Columns.Add(new DataColumn("PromoType"));
                DT.Columns.Add(new DataColumn("ValidTill"));
                DT.Columns.Add(new DataColumn("Discount"));
                DT.Columns.Add(new DataColumn("ImageName"));
                DT.Columns.Add(new DataColumn("Description"));
                String cmdText = "sp_GetPromotionData";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                // The page size is bound before the page number, the reverse of the argument
                // order; because binding is by name, this does not swap the values.
                param[1] = new SqlParameter("@Limit", SqlDbType.Int);
                param[1].Value = vLimit;

                param[2] = new SqlParameter("@PageNo", SqlDbType.Int);
                param[2].Value = vPageNo;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The same positional mapping as the valid-promotion list applies, so both
                    // tables can be read by the same caller code.
                    DT.Rows.Add(DR["Id"],
                                DR["Promo_Name"],
                                DR["Promo_Type"],
                                DR["Valid_Till"],
                                DR["Discount"],
                                DR["Image_Name"],
                                DR["Description"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetPromotionData :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns every promotion type from sp_GetPromotionType as Id and name strings; the
        /// procedure takes no parameters.
        /// </summary>
        public DataTable GetPromotionTypes()
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("name"));
                String cmdText = "sp_GetPromotionType";

                connection = ocSql.OpenDatabaseConnection();
                // The overload without a parameter array is used because the procedure has no
                // inputs.
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText);
                while (DR.Read())
                {
                    // The lowercase name column is kept lowercase in the table, so callers must
                    // index it as name.
                    DT.Rows.Add(DR["Id"], DR["name"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetPromotionType :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Saves a promotion through sp_AddPromotionMaster and returns the id from the procedure's
        /// scalar result; the same call carries a promotion id and a flag, and the procedure
        /// decides what they select.
        /// </summary>
        public int AddPromotionMaster(int vVendorId, int vPromotionId, string vPromoName, int vPromoType, DateTime vValidTill, decimal vDiscount, string vImageName, int vUserId, DateTime vDate, string vDescription, int vFlag)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_AddPromotionMaster";

                SqlParameter[] param = new SqlParameter[11];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@PromotionId", SqlDbType.BigInt);
                param[1].Value = vPromotionId;

                param[2] = new SqlParameter("@Promo_Name", SqlDbType.NVarChar);
                param[2].Value = vPromoName;

                param[3] = new SqlParameter("@Promo_Type", SqlDbType.Int);
                param[3].Value = vPromoType;

                param[4] = new SqlParameter("@Valid_Till", SqlDbType.DateTime);
                // Only the date part of the validity limit is sent, so a promotion marked valid
                // till a day ends its stored value at that day's midnight.
                param[4].Value = Convert.ToDateTime(vValidTill).ToString("yyyy-MM-dd");

                param[5] = new SqlParameter("@Discount", SqlDbType.Decimal);
                // Discount uses a Decimal parameter without explicit precision, so precision and
                // scale follow the value passed.
                param[5].Value = vDiscount;

                param[6] = new SqlParameter("@Image_Name", SqlDbType.NVarChar);
                param[6].Value = vImageName;

                param[7] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[7].Value = vUserId;

                param[8] = new SqlParameter("@CurrDate", SqlDbType.DateTime);
                // The creation time comes from the vDate argument with its time of day kept, not
                // from the server clock.
                param[8].Value = Convert.ToDateTime(vDate).ToString("yyyy-MM-dd HH:mm:ss");

                param[9] = new SqlParameter("@Description", SqlDbType.Text);
                param[9].Value = vDescription;

                param[10] = new SqlParameter("@Flag", SqlDbType.Int);
                param[10].Value = vFlag;

                // A null scalar becomes 0 after conversion, the same value returned on failure;
                // ErrorFlag separates them.
                int ReturnId = Convert.ToInt32(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));
                return ReturnId;

            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "AddPromotionMaster :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Stores a numeric answer range for a vendor's question through sp_StoreVQueAnsRange;
        /// returns true unless an exception reaches this method.
        /// </summary>
        public bool StoreVQuesAnsRange(int vVendorId, int vVQuesId, int vFromRange, int vToRange)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_StoreVQueAnsRange";

                SqlParameter[] param = new SqlParameter[4];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@VQueId", SqlDbType.BigInt);
                param[1].Value = vVQuesId;

                // The from and to values are passed as given; the method does not check that the
                // from value is not above the to value.
                param[2] = new SqlParameter("@FromRange", SqlDbType.Int);
                param[2].Value = vFromRange;

                param[3] = new SqlParameter("@ToRange", SqlDbType.Int);
                param[3].Value = vToRange;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // The ErrorLog prefix here has no separator before the message, so the exception
                // text follows the prefix directly.
                cErrorLog = "DB_StoreVQuesAnsRange" + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Removes the answer range stored for a vendor and question through sp_DeleteVQueAnsRange.
        /// </summary>
        public bool DeleteVQuesAnsRange(int vVendorId, int vVQuesId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_DeleteVQueAnsRange";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@VQueId", SqlDbType.BigInt);
                param[1].Value = vVQuesId;


                // Success only means no exception reached this method; deleting a range that does
                // not exist still returns true unless the procedure raises an error.
                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_DeleteVQuesAnsRange" + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Returns the stored answer ranges for a vendor and question from sp_GetVQueAnsRange with
        /// Id, FromRange and ToRange strings.
        /// </summary>
        public DataTable GetVQueAnsRange(int vVendorId, int vVQuesId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("FromRange"));
                DT.Columns.Add(new DataColumn("ToRange"));

                String cmdText = "sp_GetVQueAnsRange";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@VQueId", SqlDbType.BigInt);
                param[1].Value = vVQuesId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // From_Range and To_range are matched whatever their case, since the reader
                    // indexer falls back to a case-insensitive lookup.
                    DT.Rows.Add(DR["Id"], DR["From_Range"], DR["To_range"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVQueAnsRange :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Deletes one answer of a vendor for a question through sp_DeleteVQuestionAnswer,
        /// identified by the three ids.
        /// </summary>
        public bool DeleteVQuestionAnswer(int vId, int vQuesId, int vAnsId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_DeleteVQuestionAnswer";

                SqlParameter[] param = new SqlParameter[3];

                // The parameter names @vId, @vQuesId and @vAnsId follow the argument names and
                // must match the procedure's declared names exactly.
                param[0] = new SqlParameter("@vId", SqlDbType.BigInt);
                param[0].Value = vId;

                param[1] = new SqlParameter("@vQuesId", SqlDbType.BigInt);
                param[1].Value = vQuesId;

                param[2] = new SqlParameter("@vAnsId", SqlDbType.BigInt);
                param[2].Value = vAnsId;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_DeleteVQuestionAnswer" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Saves one answer for a vendor and question through spStoreVendorAnswer, along with the
        /// question's flag value.
        /// </summary>
        public bool StoreVQuesAns(int vId, int vQuesId, int vAnsId, int vQuestionFlag)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorAnswer";

                SqlParameter[] param = new SqlParameter[4];

                param[0] = new SqlParameter("@vId", SqlDbType.BigInt);
                param[0].Value = vId;

                param[1] = new SqlParameter("@vQuesId", SqlDbType.BigInt);
                param[1].Value = vQuesId;

                param[2] = new SqlParameter("@vAnsId", SqlDbType.BigInt);
                param[2].Value = vAnsId;

                // The question flag is passed through unchanged; its meaning is decided by the
                // procedure.
                param[3] = new SqlParameter("@QuestionFlag", SqlDbType.Int);
                param[3].Value = vQuestionFlag;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_spStoreVQuestAns" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns child questions of one question from sp_GetQuesByParentId as QId, Ques, QuesFlag
        /// and PId strings.
        /// </summary>
        public DataTable GetQueByParentId(int quesId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("QId"));
                DT.Columns.Add(new DataColumn("Ques"));
                DT.Columns.Add(new DataColumn("QuesFlag"));
                DT.Columns.Add(new DataColumn("PId"));


                String cmdText = "sp_GetQuesByParentId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@qId", SqlDbType.BigInt);
                param[0].Value = quesId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The reader names Id, Question, Question_Flag and ParentId are shortened in
                    // the table, so callers use QId, Ques, QuesFlag and PId.
                    DT.Rows.Add(DR["Id"], DR["Question"], DR["Question_Flag"], DR["ParentId"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetQueByParentId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns questions for a category from sp_GetQuesByCatId with the same four reader
        /// columns as GetQueByParentId but under their full names.
        /// </summary>
        public DataTable GetQuestionByCateId(int vCategoryId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("Question"));
                DT.Columns.Add(new DataColumn("QuestionFlag"));
                DT.Columns.Add(new DataColumn("ParentId"));


                String cmdText = "sp_GetQuesByCatId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@catId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;


                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The table keeps Id and Question but drops the underscore from Question_Flag,
                    // giving QuestionFlag.
                    DT.Rows.Add(DR["Id"], DR["Question"], DR["Question_Flag"], DR["ParentId"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetQuestionByCateId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns sub-questions from sp_GetSubQues for a question and a chosen answer value.
        /// </summary>
        public DataTable GetSubQueByAnsValue(int quesMasterId, int vAnsValue)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VQueMastId"));
                DT.Columns.Add(new DataColumn("Question"));
                DT.Columns.Add(new DataColumn("Question_Flag"));
                DT.Columns.Add(new DataColumn("ParentId"));

                String cmdText = "sp_GetSubQues";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@QuesId", SqlDbType.BigInt);
                param[0].Value = quesMasterId;

                // The answer value is Int, while the question id is BigInt; both come from int
                // arguments.
                param[1] = new SqlParameter("@AnsValue", SqlDbType.Int);
                param[1].Value = vAnsValue;


                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Column names match the reader names one for one, including Question_Flag
                    // with its underscore.
                    DT.Rows.Add(DR["VQueMastId"], DR["Question"], DR["Question_Flag"], DR["ParentId"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetSubQueByAnsValue :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns the answer options of a question from sp_GetAnsByQuesMastId as Id, Answer and
        /// AnsValue strings.
        /// </summary>
        public DataTable GetAnsByQuesMasterId(int quesMasterId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("Answer"));
                DT.Columns.Add(new DataColumn("AnsValue"));

                String cmdText = "sp_GetAnsByQuesMastId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@QuesId", SqlDbType.BigInt);
                param[0].Value = quesMasterId;


                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // AnsValue is stored as text, so a caller passing it to GetSubQueByAnsValue
                    // must parse it back to int first.
                    DT.Rows.Add(DR["Id"], DR["Answer"], DR["AnsValue"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetAnsByQuesMasterId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns the answer options from sp_GetCAnsByCQuesMastId, in the same three-column shape
        /// as GetAnsByQuesMasterId.
        /// </summary>
        public DataTable GetCAnsByCQuesMasterId(int quesMasterId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("Id"));
                DT.Columns.Add(new DataColumn("Answer"));
                DT.Columns.Add(new DataColumn("AnsValue"));

                String cmdText = "sp_GetCAnsByCQuesMastId";

                SqlParameter[] param = new SqlParameter[1];

                // Both answer queries bind the id to @QuesId, so they differ only in the procedure
                // they call.
                param[0] = new SqlParameter("@QuesId", SqlDbType.BigInt);
                param[0].Value = quesMasterId;


                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"], DR["Answer"], DR["AnsValue"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetCAnsByCQuesMasterId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns the category ids linked to a vendor from spGetCatIdByVId as a single CatId
        /// string column; a vendor with several categories yields several rows.
        /// </summary>
        public DataTable GetCatIdByVenId(int vendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("CatId"));

                String cmdText = "spGetCatIdByVId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@vId", SqlDbType.BigInt);
                param[0].Value = vendorId;


                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Only Category_Id is read; any other columns the procedure returns are
                    // ignored.
                    DT.Rows.Add(DR["Category_Id"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetCatIdByVenId" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns the scalar from sp_CheckIsSelected for a vendor, question and answer, with 0
        /// both for a zero answer and for a failure.
        /// </summary>
        public int CheckIsSelected(int vVendorId, int vQuestionId, int AnsBankId)
        {
            try
            {
                ClearErrors();
                String cmdText = "sp_CheckIsSelected";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@QuestionId", SqlDbType.BigInt);
                param[1].Value = vQuestionId;

                param[2] = new SqlParameter("@AnsBankId", SqlDbType.BigInt);
                param[2].Value = AnsBankId;

                // A non-numeric or DBNull scalar makes Convert.ToInt32 throw, which the catch
                // reports as 0 with ErrorFlag set.
                int FS = Convert.ToInt32(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));
                return FS;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_CheckIsSelected :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Returns vendors of one category from spGetVendorByCateId as an eighteen-column table
        /// with contact, address, capacity and image fields.
        /// </summary>
        public DataTable GetVendorByCateId(int vCategoryId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                // VendorId and CategoryId are typed int, so the reader values are converted on
                // Rows.Add; a value outside the int range throws and the call returns null, and
                // DBNull is still allowed.
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                // The column is named WedSite as spelled and receives the reader's WebSite value
                // by position; callers must use this spelling.
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Capacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetVendorByCateId";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;


                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Reader Id becomes VendorId, Comany_Name becomes VendorName, Vendor_Email
                    // becomes EmailAddress and Mobile_No becomes Telephone, all by position in
                    // this list.
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Capacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorByCateId :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Links a vendor to an event and category through spStoreEventVendor, stamping the
        /// creating user and the current server time.
        /// </summary>
        public bool StoreEventVendor(int vEventId, int vCategoryId, int vVendorId, int vUserId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreEventVendor";

                SqlParameter[] param = new SqlParameter[5];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                // The name @CategryId, spelled as it is, must match the procedure's declared name
                // because parameters bind by name.
                param[1] = new SqlParameter("@CategryId", SqlDbType.BigInt);
                param[1].Value = vCategoryId;

                param[2] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[2].Value = vVendorId;

                param[3] = new SqlParameter("@CreatedBy", SqlDbType.BigInt);
                param[3].Value = vUserId;

                param[4] = new SqlParameter("@CreatedOn", SqlDbType.DateTime);
                // The timestamp is formatted straight from DateTime.Now with the time of day kept.
                param[4].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreEventVendor :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes the link between an event, category and vendor through spDeleteEventVendor;
        /// returns true unless an exception reaches this method.
        /// </summary>
        public bool DeleteEventVendor(int vEventId, int vCategoryId, int vVendorId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spDeleteEventVendor";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                param[1] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[1].Value = vCategoryId;

                param[2] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[2].Value = vVendorId;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_DeleteEventVendor :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Searches vendors in a category by a text string through spGetVendorSearch, returning the
        /// same eighteen-column vendor table as GetVendorByCateId.
        /// </summary>
        public DataTable GetVendorSearch(int vCategoryId, string vSearchStr)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Capacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetVendorSearch";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                // With a size of 100, a longer search string is cut to its first 100 characters
                // before it is sent.
                param[1] = new SqlParameter("@SearchStr", SqlDbType.NVarChar, 100);
                param[1].Value = vSearchStr;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The positional mapping is identical to GetVendorByCateId, so the same caller
                    // code can display both results.
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Capacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorSearch :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns the vendors linked to an event for a user through spGetEventUserVendor, with the
        /// link id, event, vendor, category and creator columns.
        /// </summary>
        public DataTable GetEventUserVendor(int vEventId, int vUserId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                // Five of the seven columns are typed int, so each id from the reader is converted
                // on Rows.Add and must fit in the int range.
                DT.Columns.Add(new DataColumn("EventVendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("EventId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("UserId", typeof(int)));

                String cmdText = "spGetEventUserVendor";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                param[1] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[1].Value = vUserId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The reader's CreatedBy value fills the UserId column, and Id fills
                    // EventVendorId, both by position.
                    DT.Rows.Add(DR["Id"],
                                DR["Event_Id"],
                                DR["Vendor_Id"],
                                DR["Vendor_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["CreatedBy"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetEventUserVendor :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns vendors in a category for an event and user filtered by a search string through
        /// spGetEventUserVendorDetails, in the eighteen-column vendor shape.
        /// </summary>
        public DataTable GetEventUserVendorDetails(int vCategoryId, int vEventId, int vUserId, string vStrSearch)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Capacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetEventUserVendorDetails";

                SqlParameter[] param = new SqlParameter[4];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                param[1] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[1].Value = vEventId;

                param[2] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[2].Value = vUserId;

                // As in the vendor search, the search text is limited to 100 characters by the
                // parameter size.
                param[3] = new SqlParameter("@StrSearch", SqlDbType.NVarChar, 100);
                param[3].Value = vStrSearch;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Capacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetEventUserVendorDetails :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns one vendor's details through spGetVendorDetailsById in the eighteen-column
        /// vendor shape; a missing vendor gives an empty table.
        /// </summary>
        public DataTable GetVendorDetailsById(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Capacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetVendorDetailsById";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Capacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorDetailsById :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns every capacity option from spGetCapacityMaster, renaming Id and Capacity to
        /// CapacityId and CapacityName.
        /// </summary>
        public DataTable GetCapacityMaster()
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("CapacityId"));
                DT.Columns.Add(new DataColumn("CapacityName"));

                String cmdText = "spGetCapacityMaster";

                connection = ocSql.OpenDatabaseConnection();
                // No parameters are needed, so the overload without an array is used.
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"], DR["Capacity"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetCapacityMaster :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns vendors of a category matching a set of capacity ids through
        /// spGetVendorCateIdCapacity, in the eighteen-column vendor shape.
        /// </summary>
        public DataTable GetVendorCateIdCapacity(int vCategoryId, string vCapacityIds)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Capacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetVendorCateIdCapacity";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                // All capacity ids travel in one string of at most 50 characters; a longer list is
                // cut at 50 before sending, and how it is split is up to the procedure.
                param[1] = new SqlParameter("@CapacityIds", SqlDbType.NVarChar, 50);
                param[1].Value = vCapacityIds;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Capacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorCateIdCapacity :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Records a booking of a vendor for an event and category through spStoreEventVendorBook,
        /// stamping the user and current server time.
        /// </summary>
        public bool StoreEventVendorBook(int vEventId, int vCategoryId, int vVendorId, int vUserId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreEventVendorBook";

                SqlParameter[] param = new SqlParameter[5];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                // The parameter name keeps the @CategryId spelling, as in the event-vendor link
                // call.
                param[1] = new SqlParameter("@CategryId", SqlDbType.BigInt);
                param[1].Value = vCategoryId;

                param[2] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[2].Value = vVendorId;

                param[3] = new SqlParameter("@CreatedBy", SqlDbType.BigInt);
                param[3].Value = vUserId;

                param[4] = new SqlParameter("@CreatedOn", SqlDbType.DateTime);
                param[4].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreEventVendorBook :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes an event vendor booking through spDeleteEventVendorBook, identified by event,
        /// category and vendor.
        /// </summary>
        public bool DeleteEventVendorBook(int vEventId, int vCategoryId, int vVendorId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spDeleteEventVendorBook";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                // This delete uses @CategryId, while DeleteEventVendor uses @CategoryId; each must
                // match its own procedure.
                param[1] = new SqlParameter("@CategryId", SqlDbType.BigInt);
                param[1].Value = vCategoryId;

                param[2] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[2].Value = vVendorId;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_DeleteEventVendorBook :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns booked vendors in a category for an event and user through
        /// spGetEventUserBookVendor, in the eighteen-column vendor shape.
        /// </summary>
        public DataTable GetEventUserBookVendor(int vCategoryId, int vEventId, int vUserId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Capacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetEventUserBookVendor";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                param[1] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[1].Value = vEventId;

                param[2] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[2].Value = vUserId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Capacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetEventUserBookVendor :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns the vendor bookings for an event and user through spGetEventUserVendorBook in
        /// the same seven-column shape as GetEventUserVendor.
        /// </summary>
        public DataTable GetEventUserVendorBook(int vEventId, int vUserId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("EventVendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("EventId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("UserId", typeof(int)));

                String cmdText = "spGetEventUserVendorBook";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                param[1] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[1].Value = vUserId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The mapping copies GetEventUserVendor, so both link lists and booking lists
                    // can share display code.
                    DT.Rows.Add(DR["Id"],
                                DR["Event_Id"],
                                DR["Vendor_Id"],
                                DR["Vendor_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["CreatedBy"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetEventUserVendorBook :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns every category from spGetCategoryMaster, renaming Id and Category_Name to
        /// CategoryId and CategoryName.
        /// </summary>
        public DataTable GetCategoryMaster()
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("CategoryId"));
                DT.Columns.Add(new DataColumn("CategoryName"));

                String cmdText = "spGetCategoryMaster";

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"], DR["Category_Name"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetCategoryMaster :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns a user's id, full name, phone number and email from spGetUserDetailsNew.
        /// </summary>
        public DataTable GetUserDetailsNew(int vUserId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("UserId"));
                DT.Columns.Add(new DataColumn("UserName"));
                DT.Columns.Add(new DataColumn("MobileNumber"));
                DT.Columns.Add(new DataColumn("Email"));

                String cmdText = "spGetUserDetailsNew";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[0].Value = vUserId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["FirstName"] + " " + DR["LastName"],
                                DR["PhoneNumber"],
                                DR["UserEmail"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetUserDetailsNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns one row per User_Id that spGetEventGuestTotal lists for an event; the caller can
        /// take the row count as the total.
        /// </summary>
        public DataTable GetEventGuestTotal(int vEventId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("UserId"));

                String cmdText = "spGetEventGuestTotal";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Only User_Id is copied; the table has a single string column named UserId.
                    DT.Rows.Add(DR["User_Id"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetEventGuestTotal :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns the date that spGetTopEventDate selects for an event, or the year-1900 default
        /// set at the start if the call throws.
        /// </summary>
        public DateTime GetTopEventDate(int vEventId)
        {
            // Set before the try so the catch can return it unchanged when the database call
            // fails.
            DateTime vEventDate = new DateTime(1900, 01, 01);
            try
            {
                ClearErrors();
                String cmdText = "spGetTopEventDate";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[0].Value = vEventId;

                // Convert.ToDateTime turns a null scalar into DateTime.MinValue, not the default
                // above, and throws on DBNull, which then returns the default through the catch.
                vEventDate = Convert.ToDateTime(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));

                return vEventDate;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetTopEventDate :" + ex.Message;
                return vEventDate;
            }
        }

        /// <summary>
        /// Looks up vendor records by email through spGetVendorMaster, returning id, email and
        /// status strings; an unknown email gives an empty table.
        /// </summary>
        public DataTable GetVendorMaster(string vEmail)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("VendorEmail"));
                DT.Columns.Add(new DataColumn("VendorStatus"));

                String cmdText = "spGetVendorMaster";

                SqlParameter[] param = new SqlParameter[1];

                // The email is limited to 100 characters by the parameter size.
                param[0] = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
                param[0].Value = vEmail;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Vendor_Status is copied into VendorStatus as text, so callers compare it as
                    // a string or parse it first.
                    DT.Rows.Add(DR["Id"], DR["Vendor_Email"], DR["Vendor_Status"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorMaster :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Updates a vendor's company, names, category, address, website and phone fields through
        /// spUpdateVendorDetails.
        /// </summary>
        public bool UpdateVendorDetails(int vVendorId, string vCompanyName, string vFirstName, string vLastName, int vCategoryId, string vAddress, string vWebSite, string vMobileNo, string vCountryCode)
        {
            try
            {
                ClearErrors();
                String cmdText = "spUpdateVendorDetails";

                SqlParameter[] param = new SqlParameter[9];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                // The @ComanyName parameter name is spelled as the procedure declares it, and the
                // company name is cut to 100 characters.
                param[1] = new SqlParameter("@ComanyName", SqlDbType.NVarChar, 100);
                param[1].Value = vCompanyName;

                param[2] = new SqlParameter("@FirstName", SqlDbType.NVarChar, 100);
                param[2].Value = vFirstName;

                param[3] = new SqlParameter("@LastName", SqlDbType.NVarChar, 100);
                param[3].Value = vLastName;

                param[4] = new SqlParameter("@CategoryId", SqlDbType.Int);
                param[4].Value = vCategoryId;

                // The address has no size, so its length is inferred from the value and it is not
                // cut on the client side.
                param[5] = new SqlParameter("@Address", SqlDbType.NVarChar);
                param[5].Value = vAddress;

                param[6] = new SqlParameter("@WebSite", SqlDbType.NVarChar, 100);
                param[6].Value = vWebSite;

                // Mobile number and country code are each limited to 50 characters.
                param[7] = new SqlParameter("@MobileNo", SqlDbType.NVarChar, 50);
                param[7].Value = vMobileNo;

                param[8] = new SqlParameter("@CountryCode", SqlDbType.NVarChar, 50);
                param[8].Value = vCountryCode;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateVendorDetails :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Sends a new password value for a vendor to spUpdateVendorPassword; the value is passed
        /// exactly as the caller gives it.
        /// </summary>
        public bool UpdateVendorPassword(int vVendorId, string vPassword)
        {
            try
            {
                ClearErrors();
                String cmdText = "spUpdateVendorPassword";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@VendorPassword", SqlDbType.NVarChar, 100);
                param[1].Value = vPassword;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateVendorPassword :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the vendor id and stored OTP from spGetVendorOTP as two string columns.
        /// </summary>
        public DataTable GetVendorOTP(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("VendorOTP"));

                String cmdText = "spGetVendorOTP";



                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Vendor_Id and OTP map by position to VendorId and VendorOTP.
                    DT.Rows.Add(DR["Vendor_Id"], DR["OTP"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorOTP :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Stores an OTP for a vendor through spStoreVendorOTP_New, bound as text so leading zeros
        /// and non-digit characters are kept.
        /// </summary>
        public bool StoreVendorOTP_New(int vVendorId, string vOTP)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorOTP_New";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@OTP", SqlDbType.NVarChar);
                param[1].Value = vOTP;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorOTP_New :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Stores an OTP through spStoreVendorOTP with the string bound as Int; the text is
        /// converted when the command runs, so any non-numeric value makes the call fail with
        /// false, and leading zeros are lost.
        /// </summary>
        public bool StoreVendorOTP(int vVendorId, string vOTP)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorOTP";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@OTP", SqlDbType.Int);
                param[1].Value = vOTP;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorOTP :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Creates a vendor record from an email and a hash value through spStoreVendorMaster;
        /// returns true unless an exception reaches this method.
        /// </summary>
        public bool StoreVendorMaster(string vEmail, string vHash)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorMaster";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorEmail", SqlDbType.NVarChar, 100);
                param[0].Value = vEmail;

                // The hash is limited to 50 characters by the parameter size, and the email to
                // 100.
                param[1] = new SqlParameter("@Hash", SqlDbType.NVarChar, 50);
                param[1].Value = vHash;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorMaster :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the vendor id that spGetVendorMasterId finds for an email and hash, or 0 when
        /// none is returned or the call fails.
        /// </summary>
        public int GetVendorMasterId(string vEmail, string vHash)
        {
            try
            {
                ClearErrors();
                String cmdText = "spGetVendorMasterId";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorEmail", SqlDbType.NVarChar, 100);
                param[0].Value = vEmail;

                param[1] = new SqlParameter("@Hash", SqlDbType.NVarChar, 50);
                param[1].Value = vHash;


                // The scalar is converted to int; a null result means no match and becomes 0, the
                // same as the failure value.
                int ReturnId = Convert.ToInt32(ocSql.ExecuteScalar(ocSql.connString(), CommandType.StoredProcedure, cmdText, param));
                return ReturnId;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorMasterId :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Stores a vendor's profile through spStoreVendorDetails with the same nine parameters,
        /// types and sizes as UpdateVendorDetails.
        /// </summary>
        public bool StoreVendorDetails(int vVendorId, string vCompanyName, string vFirstName, string vLastName, int vCategoryId, string vAddress, string vWebSite, string vMobileNo, string vCountryCode)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorDetails";

                SqlParameter[] param = new SqlParameter[9];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@ComanyName", SqlDbType.NVarChar, 100);
                param[1].Value = vCompanyName;

                param[2] = new SqlParameter("@FirstName", SqlDbType.NVarChar, 100);
                param[2].Value = vFirstName;

                param[3] = new SqlParameter("@LastName", SqlDbType.NVarChar, 100);
                param[3].Value = vLastName;

                param[4] = new SqlParameter("@CategoryId", SqlDbType.Int);
                param[4].Value = vCategoryId;

                param[5] = new SqlParameter("@Address", SqlDbType.NVarChar);
                param[5].Value = vAddress;

                param[6] = new SqlParameter("@WebSite", SqlDbType.NVarChar, 100);
                param[6].Value = vWebSite;

                param[7] = new SqlParameter("@MobileNo", SqlDbType.NVarChar, 50);
                param[7].Value = vMobileNo;

                param[8] = new SqlParameter("@CountryCode", SqlDbType.NVarChar, 50);
                param[8].Value = vCountryCode;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorDetails :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Stores a password value for a vendor through spStoreVendorPassword, with the same
        /// parameters as UpdateVendorPassword.
        /// </summary>
        public bool StoreVendorPassword(int vVendorId, string vPassword)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorPassword";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@VendorPassword", SqlDbType.NVarChar, 100);
                param[1].Value = vPassword;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorPassword :" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Returns the vendor id and Hash_Key rows that spCheckVendorOTP_New gives for a vendor id
        /// and text OTP; an empty table means the procedure returned no match.
        /// </summary>
        public DataTable CheckVendorOTP_New(int vVendorId, string vOTP)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("VendorHash"));

                String cmdText = "spCheckVendorOTP_New";



                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                // The OTP is text here, matching the text storage call, so values such as those
                // with leading zeros compare as stored.
                param[1] = new SqlParameter("@OTP", SqlDbType.NVarChar);
                param[1].Value = vOTP;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Hash_Key becomes VendorHash; callers read it from the first row when the
                    // table is not empty.
                    DT.Rows.Add(DR["Id"], DR["Hash_Key"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_CheckVendorOTP_New:" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns id and Hash_Key rows from spCheckVendorOTP for a vendor id and a numeric OTP, in
        /// the same shape as the text variant.
        /// </summary>
        public DataTable CheckVendorOTP(int vVendorId, int vOTP)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("VendorHash"));

                String cmdText = "spCheckVendorOTP";

                

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                // The OTP is an int here and bound as Int, matching the numeric storage call.
                param[1] = new SqlParameter("@OTP", SqlDbType.Int);
                param[1].Value = vOTP;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"], DR["Hash_Key"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_CheckVendorOTP :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Calls spUpdateVendorOTPInvalid for a vendor; the procedure, not this code, decides which
        /// stored OTP rows change.
        /// </summary>
        public bool UpdateVendorOTPInvalid(int vVendorId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spUpdateVendorOTPInvalid";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateVendorOTPInvalid :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Sets a vendor's status through spChangeVendorStatus; the status is TinyInt, so it must
        /// be between 0 and 255.
        /// </summary>
        public bool ChangeVendorStatus(int vStatus, int vVendorId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spChangeVendorStatus";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@Status", SqlDbType.TinyInt);
                param[0].Value = vStatus;

                param[1] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[1].Value = vVendorId;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_ChangeVendorStatus :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the vendor id and Hash_Key rows that spCheckVendorPassword gives for an email
        /// and password; an empty table means the procedure found no match.
        /// </summary>
        public DataTable CheckVendorPassword(string vEmail ,string vPassword)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("VendorHash"));

                String cmdText = "spCheckVendorPassword";

                

                SqlParameter[] param = new SqlParameter[2];

                // The email is limited to 100 characters and the password to 50 by the parameter
                // sizes.
                param[0] = new SqlParameter("@Email", SqlDbType.NVarChar, 100);
                param[0].Value = vEmail;

                param[1] = new SqlParameter("@Password", SqlDbType.NVarChar, 50);
                param[1].Value = vPassword;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"], DR["Hash_Key"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_CheckVendorPassword :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Returns every image type from spGetImageType, renaming Id and Image_Type_Name to
        /// ImageTypeId and ImageType.
        /// </summary>
        public DataTable GetImageType()
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("ImageTypeId"));
                DT.Columns.Add(new DataColumn("ImageType"));

                String cmdText = "spGetImageType";

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"], DR["Image_Type_Name"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetImageType :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Stores an image file name and type for a vendor through spStoreVendorImage; only the
        /// name is stored, not the file itself.
        /// </summary>
        public bool StoreVendorImage(int vVendorId, string vImageName, int vImgTypeId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorImage";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                // The image name is limited to 100 characters by the parameter size.
                param[1] = new SqlParameter("@ImageName", SqlDbType.NVarChar, 100);
                param[1].Value = vImageName;

                param[2] = new SqlParameter("@ImgTypeId", SqlDbType.Int);
                param[2].Value = vImgTypeId;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorImage :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns a vendor's images from spGetVendorImg with image id, vendor id, file name, type
        /// id and type name.
        /// </summary>
        public DataTable GetVendorImg(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("ImgId"));
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("ImgName"));
                DT.Columns.Add(new DataColumn("ImgTypeId"));
                DT.Columns.Add(new DataColumn("ImgTypeName"));

                String cmdText = "spGetVendorImg";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Vendor_Image holds the file name and goes into ImgName; Image_Type_Id and
                    // Image_Type_Name fill the two type columns by position.
                    DT.Rows.Add(DR["Id"],
                                DR["Vendor_Id"],
                                DR["Vendor_Image"],
                                DR["Image_Type_Id"],
                                DR["Image_Type_Name"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorImg :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Stores a vendor address through spStoreVendorAddress, with each text part limited to 100
        /// characters and the coordinates bound as Float.
        /// </summary>
        public bool StoreVendorAddress(int vVendorId, string vBuildingName, string vBuildingRoad, string vLocality, string vCountry, string vPostTown, string vPostCode, string vLogitude, string vLatitude)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorAddress";

                SqlParameter[] param = new SqlParameter[9];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@BuildingName", SqlDbType.NVarChar, 100);
                param[1].Value = vBuildingName;

                param[2] = new SqlParameter("@BuildingRoad", SqlDbType.NVarChar, 100);
                param[2].Value = vBuildingRoad;

                param[3] = new SqlParameter("@Locality", SqlDbType.NVarChar, 100);
                param[3].Value = vLocality;

                param[4] = new SqlParameter("@Country", SqlDbType.NVarChar, 100);
                param[4].Value = vCountry;

                param[5] = new SqlParameter("@PostTown", SqlDbType.NVarChar, 100);
                param[5].Value = vPostTown;

                param[6] = new SqlParameter("@PostCode", SqlDbType.NVarChar, 100);
                param[6].Value = vPostCode;

                // The coordinate strings are converted to float when the command runs, so
                // non-numeric text makes the call fail with false.
                param[7] = new SqlParameter("@Logitude", SqlDbType.Float);
                param[7].Value = vLogitude;

                param[8] = new SqlParameter("@Latitude", SqlDbType.Float);
                param[8].Value = vLatitude;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorAddress :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns a vendor address from spGetVendorAddress in the same eight-column shape and
        /// order as GetVendorAddrDataByVendorId.
        /// </summary>
        public DataTable GetVendorAddress(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));

                String cmdText = "spGetVendorAddress";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorAddress :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Updates a vendor address through spUpdateVendorAddress with the same parameters, sizes
        /// and coordinate conversion as StoreVendorAddress.
        /// </summary>
        public bool UpdateVendorAddress(int vVendorId, string vBuildingName, string vBuildingRoad, string vLocality, string vCountry, string vPostTown, string vPostCode, string vLogitude, string vLatitude)
        {
            try
            {
                ClearErrors();
                String cmdText = "spUpdateVendorAddress";

                SqlParameter[] param = new SqlParameter[9];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@BuildingName", SqlDbType.NVarChar, 100);
                param[1].Value = vBuildingName;

                param[2] = new SqlParameter("@BuildingRoad", SqlDbType.NVarChar, 100);
                param[2].Value = vBuildingRoad;

                param[3] = new SqlParameter("@Locality", SqlDbType.NVarChar, 100);
                param[3].Value = vLocality;

                param[4] = new SqlParameter("@Country", SqlDbType.NVarChar, 100);
                param[4].Value = vCountry;

                param[5] = new SqlParameter("@PostTown", SqlDbType.NVarChar, 100);
                param[5].Value = vPostTown;

                param[6] = new SqlParameter("@PostCode", SqlDbType.NVarChar, 100);
                param[6].Value = vPostCode;

                param[7] = new SqlParameter("@Logitude", SqlDbType.Float);
                param[7].Value = vLogitude;

                param[8] = new SqlParameter("@Latitude", SqlDbType.Float);
                param[8].Value = vLatitude;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateVendorAddress :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the full vendor profile from spGetVendorDetails in twenty-two string columns,
        /// joining profile, address, email and service-area fields.
        /// </summary>
        public DataTable GetVendorDetails(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("ComanyName"));
                DT.Columns.Add(new DataColumn("FirstName"));
                DT.Columns.Add(new DataColumn("LastName"));
                DT.Columns.Add(new DataColumn("CategoryId"));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WebSite"));
                DT.Columns.Add(new DataColumn("MobileNo"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Email"));
                DT.Columns.Add(new DataColumn("Distance"));
                DT.Columns.Add(new DataColumn("DistanceType"));
                // The service-area centre is kept apart from the address coordinates in
                // AreaLogitude and AreaLatitude.
                DT.Columns.Add(new DataColumn("AreaLogitude"));
                DT.Columns.Add(new DataColumn("AreaLatitude"));

                String cmdText = "spGetVendorDetails";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Each reader value lands in the column at the same position; the lowercase
                    // distanceType still finds its column through the case-insensitive fallback.
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["First_Name"],
                                DR["Last_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Vendor_Email"],
                                DR["Distance"],
                                DR["distanceType"],
                                DR["AreaLogitude"],
                                DR["AreaLatitude"]);

                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorDetails :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Replaces an image's name and type through spUpdateVendorImage, identified by vendor and
        /// image id.
        /// </summary>
        public bool UpdateVendorImage(int vVendorId, int vImgId, string vImageName, int vImgTypeId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spUpdateVendorImage";

                SqlParameter[] param = new SqlParameter[4];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                // The image id is bound as Int here; the delete call binds its image id as BigInt,
                // and both come from int arguments.
                param[1] = new SqlParameter("@ImgId", SqlDbType.Int);
                param[1].Value = vImgId;

                param[2] = new SqlParameter("@ImageName", SqlDbType.NVarChar, 100);
                param[2].Value = vImageName;

                param[3] = new SqlParameter("@ImgTypeId", SqlDbType.Int);
                param[3].Value = vImgTypeId;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateVendorImage :" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Updates names, website, phone and country code for a vendor through spUpdateVendor;
        /// company, category and address are not sent by this call.
        /// </summary>
        public bool UpdateVendor(int vVendorId, string vFirstName, string vLastName,string vWebsite, string vMobileNo, string vCountryCode)
        {
            try
            {
                ClearErrors();
                String cmdText = "spUpdateVendor";

                SqlParameter[] param = new SqlParameter[6];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@FirstName", SqlDbType.NVarChar, 100);
                param[1].Value = vFirstName;

                param[2] = new SqlParameter("@LastName", SqlDbType.NVarChar, 100);
                param[2].Value = vLastName;

                param[3] = new SqlParameter("@Website", SqlDbType.NVarChar, 100);
                param[3].Value = vWebsite;

                param[4] = new SqlParameter("@MobileNo", SqlDbType.NVarChar, 50);
                param[4].Value = vMobileNo;

                param[5] = new SqlParameter("@CountryCode", SqlDbType.NVarChar, 50);
                param[5].Value = vCountryCode;

                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_UpdateVendor :" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Deletes one vendor image record through spDeleteVendorImage; any file on disk is not
        /// touched by this method.
        /// </summary>
        public bool DeleteVendorImage(int vVendorId, int vImgId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spDeleteVendorImage";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@ImgId", SqlDbType.BigInt);
                param[1].Value = vImgId;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_DeleteVendorImage :" + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Finds vendors of a category within a distance of a point and matching a capacity value
        /// through spGetSearchVendorGeoSpa, returning the vendor table plus a Distance column.
        /// </summary>
        public DataTable GetSearchVendorLogiLati(string vLogitude, string vLatitude, double vDistance, string vCapacity, int vCategoryId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("Capacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));
                DT.Columns.Add(new DataColumn("Distance"));

                String cmdText = "spGetSearchVendorGeoSpa";

                SqlParameter[] param = new SqlParameter[5];

                param[0] = new SqlParameter("@Logitude", SqlDbType.Float);
                param[0].Value = vLogitude;

                param[1] = new SqlParameter("@Latitude", SqlDbType.Float);
                param[1].Value = vLatitude;

                param[2] = new SqlParameter("@Distance", SqlDbType.Decimal);
                // The distance is sent as decimal(18,2), so it is held to two decimal places; the
                // double argument is converted when the command runs.
                param[2].Precision = 18;
                param[2].Scale = 2;
                param[2].Value = vDistance;

                // Capacity is text with no size, so its length follows the value.
                param[3] = new SqlParameter("@Capacity", SqlDbType.NVarChar);
                param[3].Value = vCapacity;

                param[4] = new SqlParameter("@Category", SqlDbType.Int);
                param[4].Value = vCategoryId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Distance is the last reader value and fills the nineteenth column; the other
                    // eighteen follow the standard vendor mapping.
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["Capacity"],
                                DR["Vendor_Image"],
                                DR["Distance"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetSearchVendorLogiLati :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }

        /// <summary>
        /// Stores one available date for a vendor through spStoreVendorAvail, with the date reduced
        /// to midnight and a creation time taken from the server clock.
        /// </summary>
        public bool StoreVendorAvail(int vVendorId, DateTime vAvailDate)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorAvail";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@AvailDate", SqlDbType.DateTime);
                // Only the day is kept, so storing the same day twice with different times sends
                // the same value both times.
                param[1].Value = vAvailDate.ToString("yyyy-MM-dd");

                param[2] = new SqlParameter("@CreatedOn", SqlDbType.DateTime);
                param[2].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorAvail :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Returns available dates for a vendor between two days from spGetVendorAvail, each as
        /// year-month-day text.
        /// </summary>
        public DataTable GetVendorAvail(int vVendorId, DateTime vFromDate, DateTime vToDate)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId"));
                DT.Columns.Add(new DataColumn("AvailDate"));

                String cmdText = "spGetVendorAvail";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@FromDate", SqlDbType.DateTime);
                // Both bounds are cut to midnight, matching how StoreVendorAvail stores its dates.
                param[1].Value = vFromDate.ToString("yyyy-MM-dd");

                param[2] = new SqlParameter("@ToDate", SqlDbType.DateTime);
                param[2].Value = vToDate.ToString("yyyy-MM-dd");

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // A DBNull Avail_Date makes Convert.ToDateTime throw, so that one row makes
                    // the whole call return null.
                    DT.Rows.Add(DR["Vendor_Id"], Convert.ToDateTime(DR["Avail_Date"]).ToString("yyyy-MM-dd"));
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorAvail :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Links a vendor to one capacity id through spStoreVendorAttribute; several capacities
        /// need several calls.
        /// </summary>
        public bool StoreVendorAttribute(int vVendorId, int vCapacityId)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorAttribute";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@CapacityId", SqlDbType.Int);
                param[1].Value = vCapacityId;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_StoreVendorAttribute :" + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Stores a minimum and maximum capacity for a vendor through spStoreVendorAttributeNew,
        /// both bound as BigInt.
        /// </summary>
        public bool StoreVendorAttributeNew(int vVendorId,int CapFrom, int CapTo)
        {
            try
            {
                ClearErrors();
                String cmdText = "spStoreVendorAttributeNew";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                param[1] = new SqlParameter("@MinCap", SqlDbType.BigInt);
                param[1].Value = CapFrom;

                param[2] = new SqlParameter("@MaxCap", SqlDbType.BigInt);
                param[2].Value = CapTo;


                ocSql.ExecuteNonQuery(ocSql.connString(), CommandType.StoredProcedure, cmdText, param);

                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // This catch writes the same ErrorLog prefix as StoreVendorAttribute, so the log
                // text alone does not tell the two calls apart.
                cErrorLog = "DB_StoreVendorAttribute :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Searches vendors in a category by text through spGetVendorSearchNew and returns the
        /// vendor table with MinCapacity and MaxCapacity in place of a single Capacity column.
        /// </summary>
        public DataTable GetVendorSearchNew(int vCategoryId, string vSearchStr)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                // Nineteen columns in total; callers of the older search read Capacity, callers of
                // this one read the two bounds instead.
                DT.Columns.Add(new DataColumn("MinCapacity"));
                DT.Columns.Add(new DataColumn("MaxCapacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));



                String cmdText = "spGetVendorSearchNew";

                SqlParameter[] param = new SqlParameter[2];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                param[1] = new SqlParameter("@SearchStr", SqlDbType.NVarChar, 100);
                param[1].Value = vSearchStr;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // MinCapacity and MaxCapacity sit between Latitude and Vendor_Image in both
                    // lists, so the positions stay aligned.
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["MinCapacity"],
                                DR["MaxCapacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorSearchNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns one vendor's details through spGetVendorDetailsByIdNew in the nineteen-column
        /// shape with capacity bounds.
        /// </summary>
        public DataTable GetVendorDetailsByIdNew(int vVendorId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("MinCapacity"));
                DT.Columns.Add(new DataColumn("MaxCapacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));


                String cmdText = "spGetVendorDetailsByIdNew";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@VendorId", SqlDbType.BigInt);
                param[0].Value = vVendorId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["MinCapacity"],
                                DR["MaxCapacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorDetailsByIdNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns vendors of a category whose capacity fits the given bounds through
        /// spGetVendorCateIdCapacityNew, in the nineteen-column shape.
        /// </summary>
        public DataTable GetVendorCateIdCapacityNew(int vCategoryId,int CapFrom, int CapTo)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("MinCapacity"));
                DT.Columns.Add(new DataColumn("MaxCapacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetVendorCateIdCapacityNew";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                // The bounds are passed as given; the method does not check that the from value is
                // not above the to value.
                param[1] = new SqlParameter("@MinCap", SqlDbType.BigInt);
                param[1].Value = CapFrom;

                param[2] = new SqlParameter("@MaxCap", SqlDbType.BigInt);
                param[2].Value = CapTo;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["MinCapacity"],
                                DR["MaxCapacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorCateIdCapacityNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns vendors of one category through spGetVendorByCateIdNew in the nineteen-column
        /// shape with capacity bounds.
        /// </summary>
        public DataTable GetVendorByCateIdNew(int vCategoryId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("MinCapacity"));
                DT.Columns.Add(new DataColumn("MaxCapacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));
              


                String cmdText = "spGetVendorByCateIdNew";

                SqlParameter[] param = new SqlParameter[1];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;


                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["MinCapacity"],
                                DR["MaxCapacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetVendorByCateIdNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Finds vendors of a category within a distance of a point through
        /// spGetSearchVendorGeoSpaNew, returning the nineteen-column shape plus Distance; unlike
        /// the older search, no capacity filter is sent.
        /// </summary>
        public DataTable GetSearchVendorLogiLatiNew(string vLogitude, string vLatitude, double vDistance, int vCategoryId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("MinCapacity"));
                DT.Columns.Add(new DataColumn("MaxCapacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));
                DT.Columns.Add(new DataColumn("Distance"));

                String cmdText = "spGetSearchVendorGeoSpaNew";

                SqlParameter[] param = new SqlParameter[4];

                param[0] = new SqlParameter("@Logitude", SqlDbType.Float);
                param[0].Value = vLogitude;

                param[1] = new SqlParameter("@Latitude", SqlDbType.Float);
                param[1].Value = vLatitude;

                // As in the older geographic search, the distance is sent as decimal(18,2).
                param[2] = new SqlParameter("@Distance", SqlDbType.Decimal);
                param[2].Precision = 18;
                param[2].Scale = 2;
                param[2].Value = vDistance;

                param[3] = new SqlParameter("@Category", SqlDbType.Int);
                param[3].Value = vCategoryId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // Distance comes last and fills the twentieth column, after VendorImage.
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["MinCapacity"],
                                DR["MaxCapacity"],
                                DR["Vendor_Image"],
                                DR["Distance"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetSearchVendorLogiLatiNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns vendors in a category for an event and user, filtered by text, through
        /// spGetEventUserVendorDetailsNew in the nineteen-column shape.
        /// </summary>
        public DataTable GetEventUserVendorDetailsNew(int vCategoryId, int vEventId, int vUserId, string vStrSearch)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("MinCapacity"));
                DT.Columns.Add(new DataColumn("MaxCapacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetEventUserVendorDetailsNew";

                SqlParameter[] param = new SqlParameter[4];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                param[1] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[1].Value = vEventId;

                param[2] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[2].Value = vUserId;

                // The search text is limited to 100 characters by the parameter size.
                param[3] = new SqlParameter("@StrSearch", SqlDbType.NVarChar, 100);
                param[3].Value = vStrSearch;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["MinCapacity"],
                                DR["MaxCapacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetEventUserVendorDetailsNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
        /// <summary>
        /// Returns booked vendors in a category for an event and user through
        /// spGetEventUserBookVendorNew in the nineteen-column shape with capacity bounds.
        /// </summary>
        public DataTable GetEventUserBookVendorNew(int vCategoryId, int vEventId, int vUserId)
        {
            SqlConnection connection = null;
            try
            {
                ClearErrors();
                DataTable DT = new DataTable();
                DT.Columns.Add(new DataColumn("VendorId", typeof(int)));
                DT.Columns.Add(new DataColumn("VendorName"));
                DT.Columns.Add(new DataColumn("CategoryId", typeof(int)));
                DT.Columns.Add(new DataColumn("CategoryName"));
                DT.Columns.Add(new DataColumn("WedSite"));
                DT.Columns.Add(new DataColumn("EmailAddress"));
                DT.Columns.Add(new DataColumn("Telephone"));
                DT.Columns.Add(new DataColumn("CountryCode"));
                DT.Columns.Add(new DataColumn("BuildingName"));
                DT.Columns.Add(new DataColumn("BuildingRoad"));
                DT.Columns.Add(new DataColumn("Locality"));
                DT.Columns.Add(new DataColumn("Country"));
                DT.Columns.Add(new DataColumn("PostTown"));
                DT.Columns.Add(new DataColumn("PostCode"));
                DT.Columns.Add(new DataColumn("Logitude"));
                DT.Columns.Add(new DataColumn("Latitude"));
                DT.Columns.Add(new DataColumn("MinCapacity"));
                DT.Columns.Add(new DataColumn("MaxCapacity"));
                DT.Columns.Add(new DataColumn("VendorImage"));

                String cmdText = "spGetEventUserBookVendorNew";

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@CategoryId", SqlDbType.BigInt);
                param[0].Value = vCategoryId;

                param[1] = new SqlParameter("@EventId", SqlDbType.BigInt);
                param[1].Value = vEventId;

                param[2] = new SqlParameter("@UserId", SqlDbType.BigInt);
                param[2].Value = vUserId;

                connection = ocSql.OpenDatabaseConnection();
                SqlDataReader DR = ocSql.ExecuteReader(connection, CommandType.StoredProcedure, cmdText, param);
                while (DR.Read())
                {
                    // The mapping matches the other nineteen-column queries, so any change to one
                    // list should be made to all of them and to their column definitions together.
                    DT.Rows.Add(DR["Id"],
                                DR["Comany_Name"],
                                DR["Category_Id"],
                                DR["Category_Name"],
                                DR["WebSite"],
                                DR["Vendor_Email"],
                                DR["Mobile_No"],
                                DR["Country_Code"],
                                DR["Building_Name"],
                                DR["Building_Road"],
                                DR["Locality"],
                                DR["Country"],
                                DR["PostTown"],
                                DR["PostCode"],
                                DR["Logitude"],
                                DR["Latitude"],
                                DR["MinCapacity"],
                                DR["MaxCapacity"],
                                DR["Vendor_Image"]);
                }
                DR.Close();
                return DT;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DB_GetEventUserBookVendorNew :" + ex.Message;
                return null;
            }
            finally
            {
                ocSql.CloseDatabaseConncetion(connection);
            }
        }
    }
}
