/*
 * Wraps calls to a VendorDataHelper so that failures come back as plain return values plus an
 * error flag and message, not as exceptions. The calls cover vendor profiles, question answers,
 * promotions, leads, reviews, availability, OTPs, images and event bookings. Each data method
 * clears the shared error state, calls the helper once, and checks the helper's sentinel result:
 * null for tables, false for updates, 0 for counts and ids. Up to GetCatIdByVenId's neighbour
 * CheckIsSelected, a sentinel counts as a failure only when the helper's own ErrorFlag is also
 * set. From GetVendorByCateId on, any sentinel counts as a failure. A failure is thrown, caught in
 * the same method, and stored in ErrorFlag and ErrorLog, so callers must read them before making
 * the next call. CheckVendorCompletedStep and GetRatingAverageByVendorId build their results from
 * other wrappers in this class.
 */
using System;
using System.Data;
using System.Web;

namespace Vendor
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// Each instance has one helper and one error slot that all its methods share, so ErrorFlag and
    /// ErrorLog describe only the most recent call.
    /// </summary>
    internal class VendorData
    {
        /// <summary>
        /// True once the most recent call has failed; ClearErrors resets it at the start of each
        /// data method.
        /// </summary>
        bool cErrorFlag;
        /// <summary>
        /// Failure text of the most recent call: the method name and a separator, followed by the
        /// message. Example: "GetVendorLeadsData :" followed by the helper's log. It is null until
        /// ClearErrors first runs and empty after a call that succeeded.
        /// </summary>
        string cErrorLog;

        /// <summary>
        /// Created once in the constructor and reused by every call. The first group of methods
        /// reads its ErrorFlag right after each call, to tell a real failure from an empty result.
        /// The second group reads only its ErrorLog, and uses that as the failure message.
        /// </summary>
        VendorDataHelper ocVDB;

        /// <summary>
        /// Called at the top of each data method, including the wrappers that
        /// CheckVendorCompletedStep and GetRatingAverageByVendorId call internally. Any inner call
        /// therefore wipes the error state left by the call before it.
        /// </summary>
        public void ClearErrors()
        {
            cErrorFlag = false;
            cErrorLog = string.Empty;
        }

        /// <summary>
        /// Has a public setter, so callers can reset or force the flag. Inside this class it is set
        /// only by ClearErrors and the catch blocks.
        /// </summary>
        public bool ErrorFlag
        {
            set { cErrorFlag = value; }
            get { return cErrorFlag; }
        }

        /// <summary>
        /// Meaningful only while ErrorFlag is true. Otherwise it holds an empty string, or whatever
        /// a caller last assigned through the setter.
        /// </summary>
        public string ErrorLog
        {
            set { cErrorLog = value; }
            get { return cErrorLog; }
        }

        /// <summary>
        /// Each instance creates its own helper object rather than sharing one with other
        /// instances.
        /// </summary>
        public VendorData()
        {
            ocVDB = new VendorDataHelper();
        }

        /// <summary>
        /// Template for the first group of wrappers. A null table is an error only when the helper
        /// has also set its ErrorFlag. A null without that flag goes back to the caller as is, with
        /// ErrorFlag still false. The throw is caught a few lines below, so the helper's message
        /// ends up in ErrorLog behind this method's name.
        /// </summary>
        public DataTable GetVendorFromToRangeByCQueId(int vQueId)
        {
            try
            {
                ClearErrors();
                // The question id is passed unchanged; the helper decides which range rows belong
                // to it.
                DataTable odt = ocVDB.GetVendorFromToRangeByCQueId(vQueId);
                if (odt == null)
                {
                    // Reached only for a null table. A non-null table, even an empty one, is
                    // returned without consulting the helper's flag.
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return odt;
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the helper call also arrive here, so nothing propagates
                // to the caller and the result becomes null.
                cErrorFlag = true;
                cErrorLog = "GetVendorFromToRangeByCQueId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Same contract as the range lookup above. A table means success; null with ErrorFlag set
        /// means failure; null without the flag means the helper returned nothing and reported no
        /// error.
        /// </summary>
        public DataTable GetValidPromotiondataByVenderId(int vVendorId)
        {
            try
            {
                ClearErrors();
                DataTable odt = ocVDB.GetValidPromotiondataByVenderId(vVendorId);
                if (odt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return odt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetValidPromotiondataByVenderId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// A count of 0 is ambiguous. It is treated as a failure only when the helper's ErrorFlag
        /// is set; otherwise it comes back as a genuine zero. The catch path also returns 0, so
        /// callers must read ErrorFlag to tell the cases apart.
        /// </summary>
        public int GetValidPromCountByVenderId(int vVendorId)
        {
            try
            {
                ClearErrors();
                int retVal = ocVDB.GetValidPromCountByVenderId(vVendorId);
                if (retVal == 0)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetValidPromCountByVenderId :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Scores how far a vendor's profile setup has progressed. 0 means basic details are
        /// missing or incomplete; 1 means details are complete but no address row exists. 2 means
        /// an address exists but CheckVendor3Step returns 0; 3 means that check returned nonzero.
        /// Example: complete details, one address row and a third-step result of 4 give 3. A
        /// failure at any stage also yields 0 but sets ErrorFlag, which is the only way to tell it
        /// apart from an incomplete first step.
        /// </summary>
        public int CheckVendorCompletedStep(int vVendorId, int vCategoryId)
        {
            try
            {
                ClearErrors();
                // Both branches below assign this variable, so the initial -1 is never returned.
                int retVal = -1;
                // CkeckVendorStep1 and the wrappers called after it each clear the shared error
                // slot first. ErrorFlag must therefore be read right after each call, before the
                // next call resets it.
                int retValue = CkeckVendorStep1(vVendorId);
                if (retValue == 0)
                {
                    // Reads this instance's flag, not the helper's, because the inner method has
                    // already copied any helper failure into it.
                    if (ErrorFlag)
                        throw new Exception(ErrorLog);

                    retVal = 0;
                }
                // The basic details passed, so the score now depends on whether an address exists.
                if (retValue != 0)
                {
                    // GetVendorAddrDataByVendorId resets ErrorFlag on entry, so the first step's
                    // error state is gone after this line.
                    DataTable odtVen = GetVendorAddrDataByVendorId(vVendorId);
                    if (odtVen == null)
                    {
                        if (ErrorFlag)
                            throw new Exception(ErrorLog);
                    }
                    // A single address row is enough to move the vendor to step 2; the address
                    // contents are not inspected.
                    if (odtVen.Rows.Count > 0)
                    {
                        // Set before the third check so that a zero result from that check leaves
                        // the score at 2.
                        retVal = 2;
                        // Check 3 step
                        int retValue3 = CheckVendor3Step(vVendorId, vCategoryId);
                        // A zero here keeps the score at 2 unless the flag shows the zero came
                        // from a failure, in which case the throw turns the whole result into 0.
                        if (retValue3 == 0)
                        {
                            if (ErrorFlag)
                                throw new Exception(ErrorLog);
                        }
                        if (retValue3 != 0)
                        {
                            retVal = 3;
                        }
                    }
                    else
                        retVal = 1;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // Inner failures already carry their own prefix, so the log nests them. Example:
                // "CheckVendorCompletedStep :GetVendorAddrDataByVendorId :" followed by the
                // helper's text.
                cErrorLog = "CheckVendorCompletedStep :" + ex.Message;
                // A failed check returns the same value as an unstarted profile; only ErrorFlag
                // marks it as an error.
                return 0;
            }
        }

        /// <summary>
        /// Decides whether a vendor's basic details are complete and returns 1 or 0. 1 requires
        /// non-empty company name, first and last names, mobile number and country code, nonzero
        /// category and distance type, and nonzero distance, latitude and longitude. No rows gives
        /// 0. Each row overwrites the result, so when several rows come back the last row decides.
        /// </summary>
        private int CkeckVendorStep1(int vVendorId)
        {
            try
            {
                ClearErrors();
                int retVal = -1;
                // This wrapper resets the error slot and sets it again on failure, so the check
                // below reads this instance's flag.
                DataTable odt = GetVendorDetailsByVendorId(vVendorId);
                if (odt == null)
                {
                    if (ErrorFlag)
                        throw new Exception(ErrorLog);
                }

                // An unknown vendor id, which yields an empty table, scores 0 without setting
                // ErrorFlag.
                if (odt.Rows.Count == 0)
                {
                    retVal = 0;
                }
                else
                {
                    foreach (DataRow odr in odt.Rows)
                    {
                        // Convert.ToString turns DBNull into an empty string, so a NULL text
                        // column counts as missing and fails the check below.
                        string vComp = Convert.ToString(odr["ComanyName"]);
                        string vFName = Convert.ToString(odr["FirstName"]);
                        string vLName = Convert.ToString(odr["LastName"]);
                        string vMobileNo = Convert.ToString(odr["MobileNo"]);
                        string vCountryCode = Convert.ToString(odr["CountryCode"]);
                        // The numeric conversions throw on DBNull. A NULL number therefore ends in
                        // the catch, returning 0 with ErrorFlag set, not a plain "incomplete" 0.
                        int vCategoryId = Convert.ToInt32(odr["CategoryId"]);
                        int vDistanceType = Convert.ToInt32(odr["DistanceType"]);
                        decimal vDistance = Convert.ToDecimal(odr["Distance"]);
                        decimal vLatitude = Convert.ToDecimal(odr["Latitude"]);
                        decimal vLogitude = Convert.ToDecimal(odr["Logitude"]);

                        // Compares against the empty string exactly, so a value made only of
                        // spaces passes this test.
                        if (vComp == "" || vFName == "" || vLName == "" || vMobileNo == "" || vCountryCode=="")
                        {
                            retVal = 0;
                        }
                        else if (vCategoryId == 0 || vDistanceType == 0)
                        {
                            retVal = 0;
                        }
                        else if (vDistance == 0 || vLatitude == 0 || vLogitude == 0)
                        {
                            retVal = 0;
                        }
                        else
                        {
                            // Only the last row's outcome survives the loop, because each
                            // iteration reassigns retVal.
                            retVal = 1;
                        }

                    }                   
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "CkeckVendorStep1 :" + ex.Message;
                // Returns the same 0 as incomplete details; ErrorFlag and this prefix mark it as a
                // failure.
                return 0;
            }
        }

        /// <summary>
        /// Passes the helper's integer through unchanged; CheckVendorCompletedStep only tests
        /// whether it is zero. A 0 counts as a failure only when the helper's flag is set.
        /// </summary>
        public int CheckVendor3Step(int vVendorId, int vCategoryId)
        {
            try
            {
                ClearErrors();

                int retVal = ocVDB.CheckVendor3Step(vVendorId, vCategoryId);
                if (retVal == 0)
                {
                    if(ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "CheckVendor3Step :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// CheckVendorCompletedStep uses the row count of this table, not its contents, to choose
        /// between steps 1 and 2.
        /// </summary>
        public DataTable GetVendorAddrDataByVendorId(int vVendorId)
        {
            try
            {
                ClearErrors();

                DataTable odt = ocVDB.GetVendorAddrDataByVendorId(vVendorId);
                if (odt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return odt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorAddrDataByVendorId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Feeds CkeckVendorStep1, which reads these columns from it: ComanyName, FirstName,
        /// LastName, MobileNo, CountryCode, CategoryId, DistanceType, Distance, Latitude and
        /// Logitude.
        /// </summary>
        public DataTable GetVendorDetailsByVendorId(int vVendorId)
        {
            try
            {
                ClearErrors();

                DataTable odt = ocVDB.GetVendorDetailsByVendorId(vVendorId);
                if (odt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return odt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorDetailsByVendorId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Coordinates arrive as strings and distance as a decimal, and all go to the helper
        /// unchanged. Returns true unless the helper flags an error or throws, so a false from the
        /// helper without its flag still comes back as true.
        /// </summary>
        public bool AddUpdVendorServiceArea(int vVendorId, decimal vDistance, int vDistanceType, string vLogitude, string vLatitude)
        {
            try
            {
                ClearErrors();

                bool ret = ocVDB.AddUpdVendorServiceArea(vVendorId, vDistance, vDistanceType, vLogitude, vLatitude);
                if (ret == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }

                // Success is reported as a constant true, not as the helper's own result.
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "AddUpdVendorServiceArea :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Also the data source for GetRatingAverageByVendorId, which reads the Id and Star columns
        /// from each row.
        /// </summary>
        public DataTable GetStarDataByVendorId(int vVendorId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetStarDataByVendorId(vVendorId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetStarDataByVendorId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns the helper's table for the given parent id. Null with ErrorFlag false means the
        /// helper returned nothing without reporting a failure.
        /// </summary>
        public DataTable GetCQuesMapByParentId(int vParentId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetCQuesMapByParentId(vParentId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetCQuesMapByParentId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Both range bounds, the question id and the category id go to the helper unchanged; the
        /// range filtering happens there.
        /// </summary>
        public DataTable GetVendorIdsByRange(int vFRange, int vTRange, int vQueId, int vCateId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetVendorIdsByRange(vFRange, vTRange, vQueId, vCateId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorIdsByRange :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// vAnsIds is a single string passed to the helper as is; this layer does not split or
        /// check it.
        /// </summary>
        public DataTable GetVenIdByReqIdAndAnsId(string vAnsIds, int vQueId, int vCateId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetVenIdByReqIdAndAnsId(vAnsIds, vQueId, vCateId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVenIdByReqIdAndAnsId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Same first-group rule: null is an error only together with the helper's flag.
        /// </summary>
        public DataTable GetCQuestionMapByCateId(int vCatId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetCQuestionMapByCateId(vCatId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetCQuestionMapByCateId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns the vendor's lead rows. Null without ErrorFlag means the helper reported no
        /// failure.
        /// </summary>
        public DataTable GetVendorLeadsData(int vVendorId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetVendorLeadsData(vVendorId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorLeadsData :" + ex.Message;
                return null;
            }
        }     

        /// <summary>
        /// Same zero rule as the count methods: 0 counts as a failure only when the helper flags
        /// one. Any nonzero value, not just 1, is returned unchanged.
        /// </summary>
        public int CheckRecordExists(int vVendorId, DateTime vFromDate, DateTime vTodate)
        {
            try
            {
                ClearErrors();

                int retdt = ocVDB.CheckRecordExists(vVendorId, vFromDate, vTodate);
                if (retdt == 0)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "CheckRecordExists :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Reports true unless the helper flags an error or throws. A false from the helper with no
        /// flag still comes back as true.
        /// </summary>
        public bool UpdateVendorLeadsStatus(int VendorLeadsId, int vVendorId, int vStatus,int vUserId)
        {
            try
            {
                ClearErrors();

                bool retdt = ocVDB.UpdateVendorLeadsStatus(VendorLeadsId, vVendorId, vStatus,vUserId);
                if (retdt == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                // Constant true here, so callers cannot learn from the return value whether a row
                // was changed.
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateVendorLeadsStatus :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The event date, status, user id and guest count are forwarded as given. The result
        /// follows the same true-unless-flagged rule as UpdateVendorLeadsStatus.
        /// </summary>
        public bool AddVendorLeads(int vVendorId, DateTime vEventDate, int vStatus,int vUserId,int vGuestCount)
        {
            try
            {
                ClearErrors();

                bool retdt = ocVDB.AddVendorLeads(vVendorId, vEventDate, vStatus,vUserId,vGuestCount);
                if (retdt == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "AddVendorLeads :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Unlike GetVendorAvail, the two dates are passed with their time of day intact.
        /// </summary>
        public DataTable GetVendorAvailability(int vVendorId, DateTime vFDate, DateTime vTDate)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetVendorAvailability(vVendorId,  vFDate, vTDate);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorAvailability :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Forwards the date range, status and user id. Returns true unless the helper flags an
        /// error or throws.
        /// </summary>
        public bool AddVendorAvailability(int vVendorId, DateTime vFromDate, DateTime vToDate, int vStatus, int vUserId)
        {
            try
            {
                ClearErrors();

                bool retdt = ocVDB.AddVendorAvailability(vVendorId, vFromDate, vToDate, vStatus, vUserId);
                if (retdt == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "AddVendorAvailability :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// First-group table lookup by vendor id. A null result without the helper's flag is
        /// returned with ErrorFlag false.
        /// </summary>
        public DataTable GetVendorRevDataByVendorId(int vVendorId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetVendorRevDataByVendorId(vVendorId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorRevDataByVendorId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// vStar is a decimal, so fractional ratings reach the helper unchanged. Returns true
        /// unless the helper flags an error or throws.
        /// </summary>
        public bool AddVendorReview(int vSendRevReqId, string vMessage, decimal vStar, string vName, int vUserId)
        {
            try
            {
                ClearErrors();

                bool retdt = ocVDB.AddVendorReview(vSendRevReqId, vMessage, vStar, vName, vUserId);
                if (retdt == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "AddVendorReview :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Unlike the other first-group updates, this returns the helper's own result. A false
        /// without the helper's flag therefore reaches the caller as false, with ErrorFlag still
        /// false.
        /// </summary>
        public bool UpdateSendStatusAndDate(int vSendRevReqId, DateTime vSendDate, int vVendorId)
        {
            try
            {
                ClearErrors();

                bool retdt = ocVDB.UpdateSendStatusAndDate(vSendRevReqId, vSendDate, vVendorId);
                if (retdt == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateSendStatusAndDate :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the helper's integer. A 0 means failure only when the helper's flag is set, so
        /// read ErrorFlag before treating 0 as an error.
        /// </summary>
        public int AddSendReviewRequest(string vEmailIds, string vMsg, int vVendorId, DateTime vCurrDate, int vUserId)
        {
            try
            {
                ClearErrors();

                int retdt = ocVDB.AddSendReviewRequest(vEmailIds, vMsg, vVendorId, vCurrDate, vUserId);
                if (retdt == 0)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "AddSendReviewRequest :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Page number and limit are passed through unchanged; any paging arithmetic is done by the
        /// helper.
        /// </summary>
        public DataTable GetPromotionData(int vVendorId, int vPageNo, int vLimit)
        {
            try
            {
                ClearErrors();
                DataTable odt = ocVDB.GetPromotionData(vVendorId, vPageNo, vLimit);
                if (odt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return odt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetPromotionData :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Takes no arguments; the first-group null rule applies.
        /// </summary>
        public DataTable GetPromotionTypes()
        {
            try
            {
                ClearErrors();
                DataTable odt = ocVDB.GetPromotionTypes();
                if (odt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return odt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetPromotionTypes :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Averages the Star column over all rows from GetStarDataByVendorId, rounded to one
        /// decimal; no rows give 0. Example: stars 4, 5 and 4 sum to 13, and 13 / 3 = 4.333...,
        /// which rounds to 4.3. Math.Round on a decimal rounds midpoints to the even digit, so
        /// stars 4 and 4.5 give 4.25, which rounds to 4.2.
        /// </summary>
        public decimal GetRatingAverageByVendorId(int vVendorId)
        {
            try
            {
                ClearErrors();

                // This call resets ErrorFlag and sets it again on failure, which is why the check
                // below reads this instance's flag.
                DataTable odt = GetStarDataByVendorId(vVendorId);
                if (odt == null)
                {
                    if (ErrorFlag)
                        throw new Exception(ErrorLog);
                }
                // The divisor is the row count, so every row counts once whatever its Star value,
                // including 0.
                int rcnt = odt.Rows.Count;
                decimal sumStar = 0;
                decimal Rval = 0;
                foreach (DataRow odr in odt.Rows)
                {
                    int Id = Convert.ToInt32(odr["Id"]);
                    // Convert.ToDecimal throws on a DBNull Star, which sends the whole method to
                    // the catch.
                    decimal Star = Convert.ToDecimal(odr["Star"]);

                    sumStar = sumStar + Star;
                }
                Rval = 0.0M;
                // Prevents division by zero when the vendor has no star rows.
                if (rcnt != 0)
                {
                    // Dividing two decimals keeps full decimal precision before rounding to one
                    // place.
                    Rval = Math.Round((sumStar / rcnt), 1);
                }

                return Rval;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetRatingAverageByVendorId :" + ex.Message;
                // Returns the same 0 as a vendor with no ratings; ErrorFlag tells the two apart.
                return 0;
            }
        }

        /// <summary>
        /// Returns the helper's own result. A false without the helper's flag therefore reaches the
        /// caller with ErrorFlag still false.
        /// </summary>
        public bool DeleteVQuestionAnswer(int vId, int vQuesId, int vAnsId)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.DeleteVQuestionAnswer(vId, vQuesId, vAnsId);
                if (retVal == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DeleteVQuestionAnswer :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// All eleven arguments go to the helper in the same order; none is checked or interpreted
        /// here. The integer result passes through, and 0 counts as a failure only when the helper
        /// flags one.
        /// </summary>
        public int AddPromotionMaster(int vVendorId, int vPromotionId, string vPromoName, int vPromoType, DateTime vValidTill,
           decimal vDiscount, string vImageName, int vUserId, DateTime vDate, string vDescription, int vFlag)
        {
            try
            {
                ClearErrors();

                int retVal = ocVDB.AddPromotionMaster(vVendorId, vPromotionId, vPromoName, vPromoType, vValidTill,
                   vDiscount, vImageName, vUserId, vDate, vDescription, vFlag);
                if (retVal == 0)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "AddPromotionMaster :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Returns the helper's result directly. A false without the helper's flag is not recorded
        /// as an error.
        /// </summary>
        public bool DeleteVQuesAnsRange(int vVendorId, int vVQuesId)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.DeleteVQuesAnsRange(vVendorId, vVQuesId);
                if (retVal == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DeleteVQuesAnsRange :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the stored range rows for one vendor and question; the first-group null rule
        /// applies.
        /// </summary>
        public DataTable GetVQueAnsRange(int vVendorId, int vVQuesId)
        {
            try
            {
                ClearErrors();
                DataTable odt = ocVDB.GetVQueAnsRange(vVendorId, vVQuesId);
                if (odt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return odt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVQueAnsRange :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Stores the from and to bounds exactly as given. Returns the helper's result, with the
        /// same unflagged-false behaviour as DeleteVQuesAnsRange.
        /// </summary>
        public bool StoreVQuesAnsRange(int vVendorId, int vVQuesId, int vFromRange, int vToRange)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.StoreVQuesAnsRange(vVendorId, vVQuesId, vFromRange, vToRange);
                if (retVal == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVQuesAnsRange :" + ex.Message;
                return false;
            }
        }      

        /// <summary>
        /// Delegates to the helper's StoreVQuesAns, but the log prefix uses this wrapper's name.
        /// Search the logs for StoreVendorQuesAns, not the helper's name.
        /// </summary>
        public bool StoreVendorQuesAns(int vId, int vQuesId, int vAnsId, int vQuestionFlag)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.StoreVQuesAns(vId, vQuesId, vAnsId, vQuestionFlag);
                if (retVal == false)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorQuesAns :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Both the question id and the answer value go to the helper unchanged; the table it
        /// returns passes through.
        /// </summary>
        public DataTable GetSubQueByAnsValue(int quesMasterId, int vAnsValue)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetSubQueByAnsValue(quesMasterId, vAnsValue);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetSubQueByAnsValue :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Calls the helper's GetQueByParentId, so qId is used as a parent id there.
        /// </summary>
        public DataTable GetQuesBypId(int qId)
        {
            try
            {
                ClearErrors();
                DataTable retdt = ocVDB.GetQueByParentId(qId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetQuesBypId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Delegates to the helper's GetQuestionByCateId, whose name differs from this wrapper's.
        /// </summary>
        public DataTable GetQuesByCatId(int vCatId)
        {
            try
            {
                ClearErrors();
                DataTable retdt = ocVDB.GetQuestionByCateId(vCatId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetQuesByCatId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Delegates to the helper's GetAnsByQuesMasterId; the first-group null rule applies.
        /// </summary>
        public DataTable GetAnsByQuesMastId(int vQuesId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetAnsByQuesMasterId(vQuesId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetAnsByQuesMastId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Passes the question id to the helper's method of the same name.
        /// </summary>
        public DataTable GetCAnsByCQuesMasterId(int vQuesId)
        {
            try
            {
                ClearErrors();

                DataTable retdt = ocVDB.GetCAnsByCQuesMasterId(vQuesId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetCAnsByCQuesMasterId :" + ex.Message;
                return null;
            }
        }


        /// <summary>
        /// First-group lookup of the category rows for one vendor.
        /// </summary>
        public DataTable GetCatIdByVenId(int vendorId)
        {
            try
            {
                ClearErrors();
                DataTable retdt = ocVDB.GetCatIdByVenId(vendorId);
                if (retdt == null)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);

                }
                return retdt;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // This prefix has no " :" separator, so the helper's message follows the method
                // name directly.
                cErrorLog = "GetCatIdByVenId" + ex.Message;
                return null;
            }

        }


        /// <summary>
        /// Any nonzero result is returned unchanged. A 0 counts as a failure only when the helper's
        /// flag is set.
        /// </summary>
        public int CheckIsSelected(int vVendorId, int vQuestionId, int AnsBankId)
        {
            try
            {
                ClearErrors();
                int retVal = ocVDB.CheckIsSelected(vVendorId, vQuestionId, AnsBankId);

                if (retVal == 0)
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;

            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "CheckIsSelected :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Template for the second group, which uses a stricter rule. Any null from the helper is a
        /// failure, whether or not the helper set its flag, and the helper's ErrorLog becomes the
        /// exception message. A caller therefore never receives null from these methods without
        /// ErrorFlag being true.
        /// </summary>
        public DataTable GetVendorByCateId(int vCategoryId)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetVendorByCateId(vCategoryId);

                if (retVal == null)
                {
                    // The message is whatever the helper's ErrorLog holds at this point, even if
                    // the helper set no flag.
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorByCateId :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// False is always treated as an error here. The return value therefore always equals the
        /// opposite of ErrorFlag after the call.
        /// </summary>
        public bool StoreEventVendor(int vEventId, int vCategoryId, int vVendorId, int vUserId)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.StoreEventVendor(vEventId, vCategoryId, vVendorId, vUserId);

                if (retVal == false)
                {
                    // The helper's log text is wrapped and then prefixed with this method's name
                    // in the catch below.
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreEventVendor :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same strict rule: a false from the helper always sets ErrorFlag with the helper's log as
        /// the message.
        /// </summary>
        public bool DeleteEventVendor(int vEventId, int vCategoryId, int vVendorId)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.DeleteEventVendor(vEventId, vCategoryId, vVendorId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DeleteEventVendor :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// vSearchStr goes to the helper unchanged, so how an empty search string behaves is
        /// decided there.
        /// </summary>
        public DataTable GetVendorSearch(int vCategoryId, string vSearchStr)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetVendorSearch(vCategoryId, vSearchStr);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorSearch :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Second-group lookup by event and user; any null result sets ErrorFlag.
        /// </summary>
        public DataTable GetEventUserVendor(int vEventId, int vUserId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetEventUserVendor(vEventId, vUserId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetEventUserVendor :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The category, event, user and search text are forwarded in the helper's order. Any null
        /// result counts as a failure.
        /// </summary>
        public DataTable GetEventUserVendorDetails(int vCategoryId, int vEventId, int vUserId, string vStrSearch)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetEventUserVendorDetails(vCategoryId, vEventId, vUserId, vStrSearch);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetEventUserVendorDetails :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Calls a different helper method from GetVendorDetailsByVendorId above. It also treats
        /// every null as a failure, where that method lets an unflagged null through.
        /// </summary>
        public DataTable GetVendorDetailsById(int vVendorId)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetVendorDetailsById(vVendorId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorDetailsById :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Takes no arguments; any null from the helper sets ErrorFlag.
        /// </summary>
        public DataTable GetCapacityMaster()
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetCapacityMaster();

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetCapacityMaster :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// vCapacityIds is one string passed unchanged. GetVendorCateIdCapacityNew takes a numeric
        /// from and to range instead.
        /// </summary>
        public DataTable GetVendorCateIdCapacity(int vCategoryId, string vCapacityIds)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetVendorCateIdCapacity(vCategoryId, vCapacityIds);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorCateIdCapacity :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The booking counterpart of StoreEventVendor. True means stored; false always comes with
        /// ErrorFlag set.
        /// </summary>
        public bool StoreEventVendorBook(int vEventId, int vCategoryId, int vVendorId, int vUserId)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.StoreEventVendorBook(vEventId, vCategoryId, vVendorId, vUserId);

                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreEventVendorBook :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes a booking by event, category and vendor. A false result always counts as a
        /// failure.
        /// </summary>
        public bool DeleteEventVendorBook(int vEventId, int vCategoryId, int vVendorId)
        {
            try
            {
                ClearErrors();

                bool retVal = ocVDB.DeleteEventVendorBook(vEventId, vCategoryId, vVendorId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DeleteEventVendorBook :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The argument order here is category, event, user; GetEventUserVendorBook takes only
        /// event and user.
        /// </summary>
        public DataTable GetEventUserBookVendor(int vCategoryId, int vEventId, int vUserId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetEventUserBookVendor(vCategoryId, vEventId, vUserId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetEventUserBookVendor :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Second-group lookup by event and user; any null result sets ErrorFlag.
        /// </summary>
        public DataTable GetEventUserVendorBook(int vEventId, int vUserId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetEventUserVendorBook(vEventId, vUserId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetEventUserVendorBook :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Takes no arguments; a null table always counts as a failure.
        /// </summary>
        public DataTable GetCategoryMaster()
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetCategoryMaster();

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetCategoryMaster :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Forwards the user id to the helper's method of the same name.
        /// </summary>
        public DataTable GetUserDetailsNew(int vUserId)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetUserDetailsNew(vUserId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetUserDetailsNew :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns the helper's table for the event; any null result sets ErrorFlag.
        /// </summary>
        public DataTable GetEventGuestTotal(int vEventId)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetEventGuestTotal(vEventId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetEventGuestTotal :" + ex.Message;
                return null;
            }
        }        

        /// <summary>
        /// DateTime cannot be null, so a fixed sentinel date stands for "no result".
        /// </summary>
        public DateTime GetTopEventDate(int vEventId)
        {
            // Assigned before the try so the catch can return it. If the helper throws, retVal
            // still holds the sentinel. If the helper returned the sentinel with its flag set, the
            // same value comes back with ErrorFlag true.
            DateTime retVal = new DateTime(1900, 1, 1);

            try
            {
                ClearErrors();
                retVal = ocVDB.GetTopEventDate(vEventId);
                // Compares only the formatted calendar date, so the sentinel day at any time of
                // day counts as no result. It becomes an error only when the helper flags one.
                if (retVal.ToString("yyyy-MM-dd") == "1900-01-01")
                {
                    if (ocVDB.ErrorFlag)
                        throw new Exception(ocVDB.ErrorLog);

                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetTopEventDate :" + ex.Message;
                // Returns the sentinel, not a default DateTime, so callers can test for the same
                // value in both the failure and no-result cases.
                return retVal;
            }
        }

        /// <summary>
        /// Looks up by email string rather than by id. Null always counts as a failure; an empty
        /// table is returned as success.
        /// </summary>
        public DataTable GetVendorMaster(string vEmail)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetVendorMaster(vEmail);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorMaster :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns true or false only. False always comes with ErrorFlag set and the helper's log
        /// in ErrorLog.
        /// </summary>
        public bool UpdateVendorDetails(int vVendorId, string vCompanyName, string vFirstName, string vLastName, int vCategoryId, string vAddress, string vWebSite, string vMobileNo, string vCountryCode)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.UpdateVendorDetails(vVendorId, vCompanyName, vFirstName, vLastName, vCategoryId, vAddress, vWebSite, vMobileNo, vCountryCode);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateVendorDetails :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Covers fewer fields than UpdateVendorDetails: there is no company name, category or
        /// address.
        /// </summary>
        public bool UpdateVendor(int vVendorId, string vFirstName, string vLastName, string vWebsite, string vMobileNo,string vCountryCode)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.UpdateVendor(vVendorId, vFirstName, vLastName, vWebsite, vMobileNo, vCountryCode);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateVendor :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The password string is forwarded to the helper exactly as received. A false result
        /// always counts as a failure.
        /// </summary>
        public bool UpdateVendorPassword(int vVendorId, string vPassword)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.UpdateVendorPassword(vVendorId, vPassword);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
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
        /// Reads OTP rows for the vendor. Null always sets ErrorFlag; an empty table is returned as
        /// success.
        /// </summary>
        public DataTable GetVendorOTP(int vVendorId)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetVendorOTP(vVendorId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorOTP :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Takes the OTP as a string, like CheckVendorOTP_New. CheckVendorOTP takes an int.
        /// </summary>
        public bool StoreVendorOTP_New(int vVendorId, string vOTP)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorOTP_New(vVendorId, vOTP);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorOTP_New :" + ex.Message;
                return false;
            }
        }
        
        /// <summary>
        /// Same call shape as StoreVendorOTP_New but delegates to the helper's StoreVendorOTP.
        /// </summary>
        public bool StoreVendorOTP(int vVendorId, string vOTP)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorOTP(vVendorId, vOTP);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorOTP :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Takes the same email and hash pair that GetVendorMasterId looks up by. A false result
        /// always counts as a failure.
        /// </summary>
        public bool StoreVendorMaster(string vEmail, string vHash)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorMaster(vEmail, vHash);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorMaster :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Stricter than the first-group integer wrappers: a 0 result always sets ErrorFlag, even
        /// when the helper raised no flag.
        /// </summary>
        public int GetVendorMasterId(string vEmail, string vHash)
        {
            try
            {
                ClearErrors();
                int retVal = ocVDB.GetVendorMasterId(vEmail, vHash);

                if (retVal == 0)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorMasterId :" + ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Takes the same nine arguments, in the same order, as UpdateVendorDetails but calls the
        /// helper's store method.
        /// </summary>
        public bool StoreVendorDetails(int vVendorId, string vCompanyName, string vFirstName, string vLastName, int vCategoryId, string vAddress, string vWebSite, string vMobileNo, string vCountryCode)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorDetails(vVendorId, vCompanyName, vFirstName, vLastName, vCategoryId, vAddress, vWebSite, vMobileNo, vCountryCode);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorDetails :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The password string is forwarded unchanged; false always comes with ErrorFlag set.
        /// </summary>
        public bool StoreVendorPassword(int vVendorId, string vPassword)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorPassword(vVendorId, vPassword);                
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorPassword :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Only null counts as a failure; an empty table is returned as success, so callers must
        /// check the row count themselves.
        /// </summary>
        public DataTable CheckVendorOTP_New(int vVendorId, string vOTP)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.CheckVendorOTP_New(vVendorId, vOTP);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // The log prefix reads DB_CheckVendorOTP_New, not this method's name; search the
                // logs for that text.
                cErrorLog = "DB_CheckVendorOTP_New :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The OTP is an int here, unlike the string taken by CheckVendorOTP_New.
        /// </summary>
        public DataTable CheckVendorOTP(int vVendorId, int vOTP)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.CheckVendorOTP(vVendorId, vOTP);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // Prefixed DB_CheckVendorOTP in the log, not with this method's name.
                cErrorLog = "DB_CheckVendorOTP :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Takes only the vendor id. Any false result from the helper counts as a failure.
        /// </summary>
        public bool UpdateVendorOTPInvalid(int vVendorId)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.UpdateVendorOTPInvalid(vVendorId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateVendorOTPInvalid :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The status comes before the vendor id, the reverse of most methods here; callers passing
        /// positional ints must keep this order.
        /// </summary>
        public bool ChangeVendorStatus(int vStatus, int vVendorId)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.ChangeVendorStatus(vStatus, vVendorId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "ChangeVendorStatus :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Only null counts as a failure. A non-matching email and password pair that yields an
        /// empty table comes back as success, so inspect the rows.
        /// </summary>
        public DataTable CheckVendorPassword(string vEmail, string vPassword)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.CheckVendorPassword(vEmail, vPassword);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "CheckVendorPassword :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Takes no arguments; a null table always sets ErrorFlag.
        /// </summary>
        public DataTable GetImageType()
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetImageType();

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetImageType :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The image name and type id are forwarded unchanged; false always counts as a failure.
        /// </summary>
        public bool StoreVendorImage(int vVendorId, string vImageName, int vImgTypeId)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorImage(vVendorId, vImageName, vImgTypeId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorImage :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the helper's image rows for the vendor; a null result always sets ErrorFlag.
        /// </summary>
        public DataTable GetVendorImg(int vVendorId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetVendorImg(vVendorId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorImg :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Longitude comes before latitude in the argument list, as in AddUpdVendorServiceArea and
        /// GetSearchVendorLogiLati. Swapping them compiles without error because both are strings.
        /// </summary>
        public bool StoreVendorAddress(int vVendorId, string vBuildingName, string vBuildingRoad, string vLocality, string vCountry, string vPostTown, string vPostCode, string vLogitude, string vLatitude)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorAddress(vVendorId, vBuildingName, vBuildingRoad, vLocality, vCountry, vPostTown, vPostCode, vLogitude, vLatitude);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorAddress :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Second-group address lookup by vendor id; any null result sets ErrorFlag.
        /// </summary>
        public DataTable GetVendorAddress(int vVendorId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetVendorAddress(vVendorId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorAddress :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Takes the same nine arguments, in the same order, as StoreVendorAddress, including
        /// longitude before latitude.
        /// </summary>
        public bool UpdateVendorAddress(int vVendorId, string vBuildingName, string vBuildingRoad, string vLocality, string vCountry, string vPostTown, string vPostCode, string vLogitude, string vLatitude)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.UpdateVendorAddress(vVendorId, vBuildingName, vBuildingRoad, vLocality, vCountry, vPostTown, vPostCode, vLogitude, vLatitude);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateVendorAddress :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Calls the helper's GetVendorDetails. Like the other second-group lookups, it treats null
        /// as a failure.
        /// </summary>
        public DataTable GetVendorDetails(int vVendorId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetVendorDetails(vVendorId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorDetails :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// vImgId selects the image to replace, and vImageName and vImgTypeId become its new
        /// values. False always counts as a failure.
        /// </summary>
        public bool UpdateVendorImage(int vVendorId, int vImgId, string vImageName, int vImgTypeId)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.UpdateVendorImage(vVendorId, vImgId, vImageName, vImgTypeId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "UpdateVendorImage :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Identifies the image by both vendor id and image id. A false result always sets
        /// ErrorFlag.
        /// </summary>
        public bool DeleteVendorImage(int vVendorId, int vImgId)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.DeleteVendorImage(vVendorId, vImgId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "DeleteVendorImage :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Distance is a double here, unlike the decimal in AddUpdVendorServiceArea. vCapacity is a
        /// string filter forwarded unchanged.
        /// </summary>
        public DataTable GetSearchVendorLogiLati(string vLogitude, string vLatitude, double vDistance, string vCapacity, int vCategoryId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetSearchVendorLogiLati(vLogitude, vLatitude, vDistance, vCapacity, vCategoryId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetSearchVendorLogiLati :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The date is stored as given, time of day included; the truncation to midnight happens
        /// only in GetVendorAvail.
        /// </summary>
        public bool StoreVendorAvail(int vVendorId, DateTime vAvailDate)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorAvail(vVendorId, vAvailDate);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorAvail :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Second-group range lookup; any null result sets ErrorFlag.
        /// </summary>
        public DataTable GetVendorAvail(int vVendorId, DateTime vFromDate, DateTime vToDate)
        {
            try
            {
                ClearErrors();
                // .Date drops the time of day, so a bound at 15:30 is sent as 00:00 on the same
                // day. Both bounds are truncated the same way.
                DataTable retVal = ocVDB.GetVendorAvail(vVendorId, vFromDate.Date, vToDate.Date);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorAvail :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Links one capacity id to the vendor; false always counts as a failure.
        /// </summary>
        public bool StoreVendorAttribute(int vVendorId, int vCapacityId)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorAttribute(vVendorId, vCapacityId);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorAttribute :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Takes a numeric capacity range in place of a single capacity id. Both bounds are
        /// forwarded unchanged.
        /// </summary>
        public bool StoreVendorAttributeNew(int vVendorId, int CapFrom, int CapTo)
        {
            try
            {
                ClearErrors();
                bool retVal = ocVDB.StoreVendorAttributeNew(vVendorId, CapFrom, CapTo);
                if (retVal == false)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVendorAttributeNew :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same as GetSearchVendorLogiLati without the capacity filter; longitude still comes
        /// before latitude.
        /// </summary>
        public DataTable GetSearchVendorLogiLatiNew(string vLogitude, string vLatitude, double vDistance, int vCategoryId)
        {
            try
            {
                ClearErrors();
                DataTable retVal = ocVDB.GetSearchVendorLogiLatiNew(vLogitude, vLatitude, vDistance,  vCategoryId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }

                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetSearchVendorLogiLatiNew :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Numeric from and to capacity bounds are forwarded unchanged, in place of the comma-free
        /// id string used by GetVendorCateIdCapacity.
        /// </summary>
        public DataTable GetVendorCateIdCapacityNew(int vCategoryId,int CapFrom, int CapTo)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetVendorCateIdCapacityNew(vCategoryId, CapFrom, CapTo);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorCateIdCapacityNew :" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Calls a different helper method from GetVendorByCateId but applies the same strict null
        /// rule.
        /// </summary>
        public DataTable GetVendorByCateIdNew(int vCategoryId)
        {
            try
            {
                ClearErrors();

                DataTable retVal = ocVDB.GetVendorByCateIdNew(vCategoryId);

                if (retVal == null)
                {
                    throw new Exception(ocVDB.ErrorLog);
                }
                return retVal;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorByCateIdNew :" + ex.Message;
                return null;
            }
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
