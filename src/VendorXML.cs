/*
 * Turns tables fetched through one shared VendorData object into XML files for vendor dashboards,
 * reviews, promotions, questionnaires, category counts, vendor lists and images, and pushes
 * questionnaire answers and image changes back through the same object. Each XML method first
 * gathers its tables, then builds an XmlDocument with a UTF-8 declaration and one root element,
 * appends one child element per needed column per row, and saves to the path the caller gives, so
 * nothing is written when an earlier step fails. Lookups are guarded the same way throughout: a
 * null, zero or false result makes the method throw with VendorData's ErrorLog, in many places
 * only when its ErrorFlag is set. Each public method that touches data catches its own exceptions,
 * stores a message prefixed with a method name in ErrorLog, sets ErrorFlag and returns false, or
 * null for the JSON method. Most of them call ClearErrors first, so callers should read ErrorFlag
 * and ErrorLog right after the call that failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Common;
using ErrorHandler;
using System.Xml;
using Jayrock.Json;
using Jayrock.Json.Conversion;

namespace Vendor
{
    /// <summary>
    /// An instance keeps the last failing call's outcome in ErrorFlag and ErrorLog and reuses one
    /// VendorData for every query, so the error fields are only meaningful when read straight after
    /// the call that set them.
    /// </summary>
    public class VendorXML
    {
        /// <summary>
        /// Used only in GetDashBordData's catch block, which hands it the freshly set ErrorLog text
        /// together with the tag "ErrorLog_Wedding"; no other method forwards failures through it.
        /// </summary>
        private ErrorHandlerClass objErr = new ErrorHandlerClass();
        /// <summary>
        /// Supplies GetURL, the base for every image URL except the one in GetVendorsList, and
        /// GetFilePath, which resolves the "Vendor" and "Temp" folders used when copying uploaded
        /// images.
        /// </summary>
        clsComman ocComm = new clsComman();
        /// <summary>
        /// Backing store for ErrorFlag: false after ClearErrors and set true only inside the catch
        /// blocks, so it stays true until the next method that calls ClearErrors.
        /// </summary>
        private Boolean cErrorFlag;
        /// <summary>
        /// Backing store for ErrorLog; holds a method-name prefix followed by the caught
        /// exception's message, or an empty string after ClearErrors.
        /// </summary>
        private String cErrorLog;
        /// <summary>
        /// One VendorData instance shared by every method and created in the constructor; after
        /// each call the code reads its ErrorFlag and ErrorLog as the outcome of the call just
        /// made, so those reads assume no other call on the same object runs in between.
        /// </summary>
        VendorData ocVendor;
        /// <summary>
        /// Resets both error fields; most public methods call it on entry, so a caller that wants
        /// the message of a failed call must read ErrorLog before calling another method on the
        /// instance.
        /// </summary>
        public void ClearErrors()
        {
            cErrorFlag = false;
            cErrorLog = string.Empty;
        }
        /// <summary>
        /// Public read and write view of cErrorFlag; ProcessVendorImage reads it after calling
        /// StoreVenderImage to decide whether a false result carries an error worth rethrowing.
        /// </summary>
        public Boolean ErrorFlag
        {
            get { return cErrorFlag; }
            set { cErrorFlag = value; }
        }
        /// <summary>
        /// Public view of cErrorLog; GetDashBordData reads it right after setting the backing field
        /// to pass the same text to objErr, and ProcessVendorImage rethrows its contents.
        /// </summary>
        public String ErrorLog
        {
            get { return cErrorLog; }
            set { cErrorLog = value; }
        }

        /// <summary>
        /// Creates the VendorData instance that every method queries; objErr and ocComm come from
        /// their field initialisers, which run before this body.
        /// </summary>
        public VendorXML()
        {
            ocVendor = new VendorData();
        }

        /// <summary>
        /// Writes the vendor dashboard XML: rating average, number of star rows, completed-step
        /// value for the given category, and up to five reviews. Each lookup runs and is checked
        /// before its element is appended, so the root children appear in that order. Returns true
        /// after the file is saved; on any exception it records the message, passes it to objErr
        /// and returns false without saving.
        /// </summary>
        public Boolean GetDashBordData(string vFilePath,int vVendorId,int vCategoryId)
        {
            try
            {
                ClearErrors();
                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                // The declaration has to come before the root element in the document, so it is
                // appended first; the same header pair opens every XML method below.
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                // The root is named DeshBordData, spelled as shown; readers of the saved file must
                // match it exactly.
                XmlElement root = xmldoc.CreateElement("DeshBordData");
                xmldoc.AppendChild(root);

                decimal vRetvale = 0;

                vRetvale = ocVendor.GetRatingAverageByVendorId(vVendorId);
                // A zero average is treated as a real value unless VendorData also reports an
                // error, so a zero with ErrorFlag false is written as RatingAverage 0 instead of
                // failing.
                if (vRetvale == 0)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                XmlElement Avg = xmldoc.CreateElement("RatingAverage");
                // decimal.ToString follows the current thread culture, so the decimal separator in
                // RatingAverage depends on it; 4.5 may appear as 4,5.
                Avg.InnerText = vRetvale.ToString();
                root.AppendChild(Avg); 

                // Only the row count of this star table is used below; the column values are never
                // read.
                DataTable dt = ocVendor.GetStarDataByVendorId(vVendorId);
                if (dt == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                // TotalRating is the number of rows in the star table, not a sum of their values:
                // five rows give 5 whatever their stars are.
                int Rating = dt.Rows.Count;

                XmlElement TotalRat = xmldoc.CreateElement("TotalRating");
                TotalRat.InnerText = Rating.ToString();
                root.AppendChild(TotalRat);

                // CompletedStep holds whatever integer CheckVendorCompletedStep returns for the
                // vendor and category; a zero is only rethrown when VendorData's ErrorFlag is set,
                // otherwise 0 is written.
                int CmpFlag = ocVendor.CheckVendorCompletedStep(vVendorId, vCategoryId);
                if (CmpFlag == 0)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                XmlElement CompletedStep = xmldoc.CreateElement("CompletedStep");
                CompletedStep.InnerText = CmpFlag.ToString();
                root.AppendChild(CompletedStep);

                // The same review query feeds GetVendorRevDataByVendorId; here only its first five
                // rows are used, in the order VendorData returns them.
                DataTable dtRev = ocVendor.GetVendorRevDataByVendorId(vVendorId);
                if (dtRev == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }

                // The container is appended even when there are no review rows, so an empty
                // Top5Review element means no reviews were returned.
                XmlElement TopReview = xmldoc.CreateElement("Top5Review");
                root.AppendChild(TopReview);

                // revCount starts at 1 and is raised after each review is written; after the fifth
                // review it reaches 6 and the loop breaks, so at most five VendorReviews elements
                // appear. With three rows the loop simply ends with revCount at 4.
                int revCount = 1;
                foreach (DataRow dr in dtRev.Rows)
                {
                    // Convert.ToInt32 and Convert.ToDecimal throw on DBNull, so a review row with
                    // a null id, SendRevReqId or Star fails the whole dashboard, while a null
                    // Message or Name becomes an empty string.
                    int Id = Convert.ToInt32(dr["id"]);
                    int SendRevReqId = Convert.ToInt32(dr["SendRevReqId"]);
                    string Message = Convert.ToString(dr["Message"]);
                    string Name = Convert.ToString(dr["Name"]);
                    decimal Star = Convert.ToDecimal(dr["Star"]);

                    XmlElement Review = xmldoc.CreateElement("VendorReviews");
                    TopReview.AppendChild(Review);

                    XmlElement ListId = xmldoc.CreateElement("Id");
                    ListId.InnerText = Id.ToString();
                    Review.AppendChild(ListId);

                    XmlElement ListSendRevReqId = xmldoc.CreateElement("SendRevReqId");
                    ListSendRevReqId.InnerText = SendRevReqId.ToString();
                    Review.AppendChild(ListSendRevReqId);

                    XmlElement ListMessage = xmldoc.CreateElement("Message");
                    ListMessage.InnerText = Message.ToString();
                    Review.AppendChild(ListMessage);

                    XmlElement ListName = xmldoc.CreateElement("Name");
                    ListName.InnerText = Name.ToString();
                    Review.AppendChild(ListName);

                    XmlElement ListStar = xmldoc.CreateElement("Star");
                    ListStar.InnerText = Star.ToString();
                    Review.AppendChild(ListStar);

                    revCount = revCount + 1;
                    if (revCount ==6)
                    {
                        break;
                    }
                }

                // Saving happens only after every element is built, so an exception in any lookup
                // or row conversion leaves the target file untouched; XmlDocument.Save creates or
                // overwrites the file at vFilePath.
                xmldoc.Save(vFilePath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                // The method name is joined to the message with no separator, unlike the " :" used
                // by the other methods.
                cErrorLog = "GetDashBordData" + ex.Message;
                // The property value passed here is the text just stored in cErrorLog, sent to
                // objErr under the "ErrorLog_Wedding" tag.
                objErr.GetErrorMessage(ErrorLog, "ErrorLog_Wedding");
                return false;
            }
        }

        /// <summary>
        /// Writes every review for a vendor into one file, headed by the vendor id, company name,
        /// rating average and number of star rows. All four tables are fetched and checked before
        /// the XmlDocument is created, so a failed lookup writes nothing. Returns false and fills
        /// ErrorLog on any exception.
        /// </summary>
        public Boolean GetVendorRevDataByVendorId(string filepath, int vVendorId)
        {
            try
            {
                ClearErrors();
                
                DataTable dt = ocVendor.GetVendorRevDataByVendorId(vVendorId);
                if (dt == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }

                DataTable dtvedorDet = ocVendor.GetVendorDetails(vVendorId);
                // Unlike the other lookups in this method, a null details table throws at once
                // without consulting VendorData's ErrorFlag.
                if (dtvedorDet == null)
                {
                        throw new Exception(ocVendor.ErrorLog);
                }

                decimal vRetvale = 0;
                vRetvale = ocVendor.GetRatingAverageByVendorId(vVendorId);
                if (vRetvale == 0)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                
                DataTable dtRating = ocVendor.GetStarDataByVendorId(vVendorId);
                if (dtRating == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                int Rating = dtRating.Rows.Count;

                // The document is only started once every lookup has succeeded, so the file at
                // filepath is never half written by a failed query.
                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("VendorReviews");
                xmldoc.AppendChild(root);
                string vCompanyName = "";
                // The company name comes from the last details row; with no rows the ComanyName
                // element is written empty.
                foreach (DataRow dr in dtvedorDet.Rows)
                {
                    vCompanyName = Convert.ToString(dr["ComanyName"]);
                }
                // Summary elements go directly under the root before any Review element, in the
                // order VendorId, ComanyName, RatingAverage, TotalRating.
                XmlElement VendorId = xmldoc.CreateElement("VendorId");
                VendorId.InnerText = vVendorId.ToString();
                root.AppendChild(VendorId);
                XmlElement ComanyName = xmldoc.CreateElement("ComanyName");
                ComanyName.InnerText = vCompanyName;
                root.AppendChild(ComanyName);
                XmlElement Avg = xmldoc.CreateElement("RatingAverage");
                Avg.InnerText = vRetvale.ToString();
                root.AppendChild(Avg);

                XmlElement TotalRat = xmldoc.CreateElement("TotalRating");
                TotalRat.InnerText = Rating.ToString();
                root.AppendChild(TotalRat);
                
                // Unlike the dashboard, every review row is written, each as a Review element that
                // is a sibling of the summary elements under the root.
                foreach (DataRow dr in dt.Rows)
                {
                    XmlElement Review = xmldoc.CreateElement("Review");
                    root.AppendChild(Review);

                    int Id = Convert.ToInt32(dr["id"]);
                    int SendRevReqId = Convert.ToInt32(dr["SendRevReqId"]);
                    string Message = Convert.ToString(dr["Message"]);
                    string Name = Convert.ToString(dr["Name"]);
                    decimal Star = Convert.ToDecimal(dr["Star"]);
                    
                    XmlElement ListId = xmldoc.CreateElement("Id");
                    ListId.InnerText = Convert.ToString(Id);
                    Review.AppendChild(ListId);

                    XmlElement ListSendRevReqId = xmldoc.CreateElement("SendRevReqId");
                    ListSendRevReqId.InnerText = Convert.ToString(SendRevReqId);
                    Review.AppendChild(ListSendRevReqId);

                    XmlElement ListMessage = xmldoc.CreateElement("Message");
                    ListMessage.InnerText = Convert.ToString(Message);
                    Review.AppendChild(ListMessage);

                    XmlElement ListName = xmldoc.CreateElement("Name");
                    ListName.InnerText = Convert.ToString(Name);
                    Review.AppendChild(ListName);

                    XmlElement ListStar = xmldoc.CreateElement("Star");
                    ListStar.InnerText = Convert.ToString(Star);
                    Review.AppendChild(ListStar);
                }
                
                xmldoc.Save(filepath);

                return true;
            }
            catch (Exception ex)
            {
                // On failure only ErrorFlag and ErrorLog are set; unlike GetDashBordData nothing
                // is passed to objErr.
                cErrorFlag = true;
                cErrorLog = "GetCategoryVendor :" + ex.Message;
                return false;
            }
        } 


        /// <summary>
        /// Writes one page of a vendor's promotions; vPageNo and vLimit are passed unchanged to
        /// VendorData, so the paging rules live there. Each row becomes a Data element with id,
        /// name, type, validity date, image name, an optional image path, discount and description.
        /// </summary>
        public Boolean GetPromotionData(string filepath, int vVendorId, int vPageNo,int vLimit)
        {
            try
            {
                ClearErrors();
                DataTable dt = ocVendor.GetPromotionData(vVendorId,vPageNo,vLimit);
                if (dt == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("PromotionDetails");
                xmldoc.AppendChild(root);

                foreach (DataRow dr in dt.Rows)
                {
                    XmlElement VendorDetails = xmldoc.CreateElement("Data");
                    root.AppendChild(VendorDetails);

                    int Id = Convert.ToInt32(dr["Id"]);
                    string PromoName = Convert.ToString(dr["PromoName"]);
                    string PromoType = Convert.ToString(dr["PromoType"]);
                    string ValidTill = Convert.ToString(dr["ValidTill"]);
                    string ImageName = Convert.ToString(dr["ImageName"]);
                    decimal Discount = Convert.ToDecimal(dr["Discount"]);
                    string Description = Convert.ToString(dr["Description"]);

                    // ValidTill is first read as text and then overwritten from the same column
                    // parsed as a date, so only the day/month/year form reaches the XML; in .NET
                    // custom formats the "/" is replaced by the current culture's date separator,
                    // and a DBNull value makes Convert.ToDateTime throw.
                    ValidTill = Convert.ToDateTime(dr["ValidTill"]).ToString("dd/MM/yyyy");
                    
                    XmlElement vId = xmldoc.CreateElement("Id");
                    vId.InnerText = Convert.ToString(Id);
                    VendorDetails.AppendChild(vId);

                    XmlElement voPromoName = xmldoc.CreateElement("PromoName");
                    voPromoName.InnerText = Convert.ToString(PromoName);
                    VendorDetails.AppendChild(voPromoName);

                    XmlElement voPromoType = xmldoc.CreateElement("PromoType");
                    voPromoType.InnerText = Convert.ToString(PromoType);
                    VendorDetails.AppendChild(voPromoType);

                    XmlElement voValidTill = xmldoc.CreateElement("ValidTill");
                    voValidTill.InnerText = Convert.ToString(ValidTill);
                    VendorDetails.AppendChild(voValidTill);

                    XmlElement vImgName = xmldoc.CreateElement("ImageName");
                    vImgName.InnerText = Convert.ToString(ImageName);
                    VendorDetails.AppendChild(vImgName);

                    // ImagePath is added only for rows with an image name, so readers must treat
                    // it as optional, while the ImageName element is always present, possibly
                    // empty.
                    if (ImageName != "")
                    {
                        string vWebUrl = ocComm.GetURL() + "Promotion";
                        // Joins the promotion base, vendor id and file name with double slashes: a
                        // base B from ocComm.GetURL, vendor 7 and file p.jpg give
                        // BPromotion//7//p.jpg.
                        string vImagePath = vWebUrl + "//" + vVendorId + "//" + ImageName;

                        XmlElement voImagePath = xmldoc.CreateElement("ImagePath");
                        voImagePath.InnerText = Convert.ToString(vImagePath);
                        VendorDetails.AppendChild(voImagePath);
                    }

                    XmlElement voDiscount = xmldoc.CreateElement("Discount");
                    voDiscount.InnerText = Convert.ToString(Discount);
                    VendorDetails.AppendChild(voDiscount);

                    XmlElement voDescription = xmldoc.CreateElement("Description");
                    voDescription.InnerText = Convert.ToString(Description);
                    VendorDetails.AppendChild(voDescription);
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetPromotionData :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Writes the promotion type list, one Type element holding Id and Name per row, under a
        /// PromotionTypes root.
        /// </summary>
        public Boolean GetPromotionType(string filepath)
        {
            try
            {
                ClearErrors();
                DataTable dt = ocVendor.GetPromotionTypes();
                if (dt == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("PromotionTypes");
                xmldoc.AppendChild(root);

                // A DBNull Id throws on conversion and fails the whole list, while a DBNull Name
                // is written as an empty Name element.
                foreach (DataRow dr in dt.Rows)
                {
                    XmlElement VendorType = xmldoc.CreateElement("Type");
                    root.AppendChild(VendorType);

                    int Id = Convert.ToInt32(dr["Id"]);
                    string Name = Convert.ToString(dr["Name"]);

                    XmlElement vId = xmldoc.CreateElement("Id");
                    vId.InnerText = Convert.ToString(Id);
                    VendorType.AppendChild(vId);

                    XmlElement vName = xmldoc.CreateElement("Name");
                    vName.InnerText = Convert.ToString(Name);
                    VendorType.AppendChild(vName);

                }
                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetPromotionType :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Applies questionnaire answers posted as a JSON array of objects for one vendor; each
        /// object may carry QID, AID, QuestionFlag, Status, From_Range and To_Range. Range
        /// questions (QuestionFlag 3) store or delete a from/to range, other questions store or
        /// delete a single answer choice, and Status 3 always means delete. It does not call
        /// ClearErrors, so a message left by an earlier failure stays in ErrorLog when this call
        /// succeeds.
        /// </summary>
        public Boolean SaveVendorQuesAns(string json, int vendorId)
        {
            try
            {
                // The text must parse as a JSON array; a single object or malformed text throws,
                // and the method returns false before any element is applied.
                JsonArray MainJArray = JsonConvert.Import<JsonArray>(json);

                for (int i = 0; i < MainJArray.Length; i++)
                {
                    // Each element is turned back into text and parsed again as an object, so an
                    // element that is a bare number or string throws here.
                    JsonObject SubJObject = JsonConvert.Import<JsonObject>(MainJArray[i].ToString());

                    // Missing keys leave their values at 0, which decides the branch below: an
                    // object without QuestionFlag is handled as a non-range question, and one
                    // without Status is stored rather than deleted.
                    int Qid = 0;
                    int Aid = 0;
                    int QuestionFlag = 0;
                    int Status = 0;
                    int ToRange = 0;
                    int FromRange = 0;

                    if (SubJObject.Contains("QID"))
                    {
                        // Values are read through their text form, so both 5 and "5" work, while
                        // text such as "5a" or an empty string makes Convert.ToInt32 throw and
                        // stops the remaining elements.
                        Qid = Convert.ToInt32(SubJObject["QID"].ToString());
                    }
                    if (SubJObject.Contains("AID"))
                    {
                        Aid = Convert.ToInt32(SubJObject["AID"].ToString());
                    }
                    if (SubJObject.Contains("QuestionFlag"))
                    {
                        QuestionFlag = Convert.ToInt32(SubJObject["QuestionFlag"].ToString());
                    }
                    if (SubJObject.Contains("Status"))
                    {
                        Status = Convert.ToInt32(SubJObject["Status"].ToString());
                    }
                    if (SubJObject.Contains("From_Range"))
                    {
                        FromRange = Convert.ToInt32(SubJObject["From_Range"].ToString());
                    }
                    if (SubJObject.Contains("To_Range"))
                    {
                        ToRange = Convert.ToInt32(SubJObject["To_Range"].ToString());
                    }

                    // Dispatch example: {QID:4, QuestionFlag:3, From_Range:10, To_Range:50} stores
                    // the range 10 to 50 for question 4; adding Status 3 deletes that question's
                    // range instead; {QID:4, AID:9} stores answer 9; {QID:4, AID:9, Status:3}
                    // deletes it.
                    if (QuestionFlag == 3)
                    {
                        if (Status == 3)
                        {
                            // Range deletion is keyed by vendor and question only; AID and the
                            // range values in the object are not passed.
                            Boolean ret = ocVendor.DeleteVQuesAnsRange(vendorId, Qid);
                            if (ret == false)
                            {
                                if (ocVendor.ErrorFlag == true)
                                {
                                    throw new Exception(ocVendor.ErrorLog);
                                }
                            }
                        }
                        else
                        {
                            // A missing From_Range or To_Range is sent as 0; the values go to
                            // VendorData in the order from then to, with no comparison between
                            // them here.
                            Boolean ret = ocVendor.StoreVQuesAnsRange(vendorId, Qid, FromRange, ToRange);
                            if (ret == false)
                            {
                                if (ocVendor.ErrorFlag == true)
                                {
                                    throw new Exception(ocVendor.ErrorLog);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Status == 3)
                        {
                            // Deletion passes Qid and Aid even when they are 0, while storing
                            // below requires both to be non-zero.
                            Boolean ret = ocVendor.DeleteVQuestionAnswer(vendorId, Qid, Aid);
                            if (ret == false)
                            {
                                if (ocVendor.ErrorFlag == true)
                                {
                                    throw new Exception(ocVendor.ErrorLog);
                                }
                            }
                        }
                        else
                        {
                            // A non-range object with a zero or missing QID or AID and a status
                            // other than 3 is skipped without error, so it changes nothing.
                            if (Qid != 0 && Aid != 0)
                            {
                                Boolean ret = ocVendor.StoreVendorQuesAns(vendorId, Qid, Aid, QuestionFlag);
                                if (ret == false)
                                {
                                    if (ocVendor.ErrorFlag == true)
                                    {
                                        throw new Exception(ocVendor.ErrorLog);
                                    }
                                }
                            }
                        }
                    }
                }
                // Elements are applied one by one in array order, so if a later element throws,
                // the writes already made for earlier elements have gone through VendorData and
                // the method still returns false.
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "SaveVendorQuesAns : " + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Writes the questionnaire of a category together with one vendor's saved choices: every
        /// question, its answers with a checked flag, range values for range questions, and
        /// follow-up questions found either through an answer's AnsValue or, when no answer has a
        /// positive AnsValue, through GetQuesBypId. It does not call ClearErrors, and lookups run
        /// per question, per answer and per follow-up answer, so a large questionnaire makes many
        /// VendorData calls before the single save at the end.
        /// </summary>
        public Boolean GetQuesAnsByCatId(int vCatId, string filepath,int vVendorId)
        {
            try
            {
                DataTable dtQues = ocVendor.GetQuesByCatId(vCatId);
                if (dtQues == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                
                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                // Layout per question: QId, Ques, QuestionFlag, ParentId, an Ans container, then
                // for range questions a checked flag and range values, and last a Parents
                // container, which is always added when no answer has a positive AnsValue, even if
                // it stays empty.
                XmlElement root = xmldoc.CreateElement("Questions");
                xmldoc.AppendChild(root);

                foreach (DataRow drQues in dtQues.Rows)
                {
                    XmlElement Question = xmldoc.CreateElement("Question");
                    root.AppendChild(Question);

                    int Qid = Convert.ToInt32(drQues["Id"]);
                    string Ques = Convert.ToString(drQues["Question"]);
                    int QuestionFlag = Convert.ToInt32(drQues["QuestionFlag"]);
                    int ParentId = Convert.ToInt32(drQues["ParentId"]);
                    
                    XmlElement QIdElem = xmldoc.CreateElement("QId");
                    QIdElem.InnerText = Convert.ToString(Qid);
                    Question.AppendChild(QIdElem);

                    XmlElement QuestElem = xmldoc.CreateElement("Ques");
                    QuestElem.InnerText = Convert.ToString(Ques);
                    Question.AppendChild(QuestElem);

                    XmlElement QFlagElem = xmldoc.CreateElement("QuestionFlag");
                    QFlagElem.InnerText = Convert.ToString(QuestionFlag);
                    Question.AppendChild(QFlagElem);

                    XmlElement PIDElem = xmldoc.CreateElement("ParentId");
                    PIDElem.InnerText = Convert.ToString(ParentId);
                    Question.AppendChild(PIDElem);

                    // Ans is appended here but filled only after the range block, so in the saved
                    // file it precedes the range elements.
                    XmlElement Answers = xmldoc.CreateElement("Ans");
                    Question.AppendChild(Answers);

                    // QuestionFlag 3 marks a range question, the same value SaveVendorQuesAns uses
                    // when storing ranges, so this vendor's saved range is read back here.
                    if (QuestionFlag == 3)
                    {
                        DataTable dtVQueAnsRange = ocVendor.GetVQueAnsRange(vVendorId,Qid);
                        if (dtVQueAnsRange == null)
                        {
                            if (ocVendor.ErrorFlag == true)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }
                        }
                        int checkedflag = 0;
                        // With saved ranges, checked is 1 and each range row adds a VQueAnsRange,
                        // ToRange and FromRange trio straight under Question; two saved rows give
                        // two trios in sequence, not wrapped in a per-range element.
                        if (dtVQueAnsRange.Rows.Count > 0)
                        {
                            checkedflag = 1;
                            XmlElement Checkedflag = xmldoc.CreateElement("checked");
                            Checkedflag.InnerText = Convert.ToString(checkedflag);
                            Question.AppendChild(Checkedflag);

                            foreach (DataRow drRange in dtVQueAnsRange.Rows)
                            {
                                int vId = Convert.ToInt32(drRange["Id"]);
                                int vToRange = Convert.ToInt32(drRange["ToRange"]);
                                int vFromRange = Convert.ToInt32(drRange["FromRange"]);

                                XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                VQueAnsRange.InnerText = Convert.ToString(vId);
                                Question.AppendChild(VQueAnsRange);

                                XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                ToRange.InnerText = Convert.ToString(vToRange);
                                Question.AppendChild(ToRange);

                                XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                FromRange.InnerText = Convert.ToString(vFromRange);
                                Question.AppendChild(FromRange);
                            }
                        }
                        else
                        {
                            // With no saved range, checked is 0 and one default trio is written:
                            // VQueAnsRange -1, ToRange 100, FromRange 0, so a reader always finds
                            // the three elements for a range question.
                            XmlElement Checkedflag = xmldoc.CreateElement("checked");
                            Checkedflag.InnerText = Convert.ToString(checkedflag);
                            Question.AppendChild(Checkedflag);

                            XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                            VQueAnsRange.InnerText = Convert.ToString(-1);
                            Question.AppendChild(VQueAnsRange);

                            XmlElement ToRange = xmldoc.CreateElement("ToRange");
                            ToRange.InnerText = Convert.ToString(100);
                            Question.AppendChild(ToRange);

                            XmlElement FromRange = xmldoc.CreateElement("FromRange");
                            FromRange.InnerText = Convert.ToString(0);
                            Question.AppendChild(FromRange);
                        }
                    }

                    // Answers are fetched for every question, range or not, so a range question
                    // that also has answers gets both the range trio and Answ entries.
                    DataTable dtAns = ocVendor.GetAnsByQuesMastId(Qid);
                    if (dtAns == null)
                    {
                        if (ocVendor.ErrorFlag == true)
                        {
                            throw new Exception(ocVendor.ErrorLog);
                        }
                    }
                    // These two values persist across the answer loop: once any answer has a
                    // positive AnsValue, IsSubQuestionExist stays true and AnswerId holds the most
                    // recent such answer's id.
                    Boolean IsSubQuestionExist = false;
                    int AnswerId = 0;
                    foreach (DataRow drAns in dtAns.Rows)
                    {
                        int AId = Convert.ToInt32(drAns["Id"]);
                        string Ans = Convert.ToString(drAns["Answer"]);
                        int AnsValue = Convert.ToInt32(drAns["AnsValue"]);
                        // Trace: answers 11 (AnsValue 0), 12 (AnsValue 2) and 13 (AnsValue 0)
                        // leave IsSubQuestionExist true and AnswerId 12; follow-ups under answer
                        // 11 get no AnswerParantId because the flag was still false then, while
                        // those under 12 and 13 both get 12.
                        if (AnsValue > 0)
                        {
                            IsSubQuestionExist = true;
                            AnswerId = AId;
                        }

                        XmlElement Answ = xmldoc.CreateElement("Answ");
                        Answers.AppendChild(Answ);

                        XmlElement AnswerId1 = xmldoc.CreateElement("AnswerId");
                        AnswerId1.InnerText = Convert.ToString(AId);
                        Answ.AppendChild(AnswerId1);

                        XmlElement Answer = xmldoc.CreateElement("Answer");
                        Answer.InnerText = Convert.ToString(Ans);
                        Answ.AppendChild(Answer);

                        // CheckIsSelected is only read as zero or positive: any positive count
                        // writes checked 1, zero writes 0, and a zero that comes with VendorData's
                        // ErrorFlag set aborts the method.
                        int IsQuesSelected = ocVendor.CheckIsSelected(vVendorId, Qid, AId);
                        if (IsQuesSelected == 0)
                        {
                            if (ocVendor.ErrorFlag == true)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }
                        }

                        int ischecked = 0;
                        if (IsQuesSelected > 0)
                        {
                            ischecked = 1;
                        }
                        XmlElement Checkedflag = xmldoc.CreateElement("checked");
                        Checkedflag.InnerText = Convert.ToString(ischecked);
                        Answ.AppendChild(Checkedflag);

                        // Follow-ups are looked up by the question id and this answer's AnsValue,
                        // even when AnsValue is 0, and a Parents container is added under the
                        // answer only when rows come back.
                        DataTable dtSubQue = ocVendor.GetSubQueByAnsValue(Qid, AnsValue);
                        if (dtSubQue == null)
                        {
                            if (ocVendor.ErrorFlag == true)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }
                        }
                        if (dtSubQue.Rows.Count > 0)
                        {
                            XmlElement Parents = xmldoc.CreateElement("Parents");
                            Answ.AppendChild(Parents);

                            foreach (DataRow SDr in dtSubQue.Rows)
                            {
                                // This table's columns are VQueMastId, Question, Question_Flag and
                                // ParentId, unlike the QId, Ques, QuesFlag and PId columns read
                                // from GetQuesBypId further down.
                                int SQid = Convert.ToInt32(SDr["VQueMastId"]);
                                string SQues = Convert.ToString(SDr["Question"]);
                                int SQuestionFlag = Convert.ToInt32(SDr["Question_Flag"]);
                                int SParentId = Convert.ToInt32(SDr["ParentId"]);

                                XmlElement Parent = xmldoc.CreateElement("Parent");
                                Parents.AppendChild(Parent);


                                XmlElement QId = xmldoc.CreateElement("QId");
                                QId.InnerText = Convert.ToString(SQid);
                                Parent.AppendChild(QId);

                                XmlElement Quest = xmldoc.CreateElement("Ques");
                                Quest.InnerText = Convert.ToString(SQues);
                                Parent.AppendChild(Quest);

                                XmlElement QFlag = xmldoc.CreateElement("QuestionFlag");
                                QFlag.InnerText = Convert.ToString(SQuestionFlag);
                                Parent.AppendChild(QFlag);

                                XmlElement PID = xmldoc.CreateElement("ParentId");
                                PID.InnerText = Convert.ToString(SParentId);
                                Parent.AppendChild(PID);

                                // AnswerParantId reflects the flag at this point of the answer
                                // loop, so it carries the latest positive-AnsValue answer seen so
                                // far, which need not be the answer this Parent sits under.
                                if (IsSubQuestionExist == true)
                                {
                                    XmlElement AnswerParantId = xmldoc.CreateElement("AnswerParantId");
                                    AnswerParantId.InnerText = Convert.ToString(AnswerId);
                                    Parent.AppendChild(AnswerParantId);
                                }

                                // Each Parent gets two Ans children; this first one stays empty
                                // and the follow-up's answers are written into the second.
                                XmlElement Answers1 = xmldoc.CreateElement("Ans");
                                Parent.AppendChild(Answers1);

                                // A null answer table for a follow-up throws without checking
                                // ErrorFlag, stricter than the answer lookup for the top-level
                                // question.
                                DataTable dtAns1 = ocVendor.GetAnsByQuesMastId(SQid);
                                if (dtAns1 == null)
                                {
                                    throw new Exception(ocVendor.ErrorLog);
                                }

                                XmlElement Answers11 = xmldoc.CreateElement("Ans");
                                Parent.AppendChild(Answers11);

                                foreach (DataRow drAns1 in dtAns1.Rows)
                                {
                                    XmlElement Answ1 = xmldoc.CreateElement("Answ");
                                    Answers11.AppendChild(Answ1);

                                    int A1 = Convert.ToInt32(drAns1["Id"]);
                                    string Ans1 = Convert.ToString(drAns1["Answer"]);

                                    XmlElement AnswerId11 = xmldoc.CreateElement("AnswerId");
                                    AnswerId11.InnerText = Convert.ToString(A1);
                                    Answ1.AppendChild(AnswerId11);

                                    XmlElement Answer1 = xmldoc.CreateElement("Answer");
                                    Answer1.InnerText = Convert.ToString(Ans1);
                                    Answ1.AppendChild(Answer1);

                                    // Selection is checked against the follow-up's own id, so a
                                    // choice saved for the follow-up sets checked 1 here
                                    // independently of the parent answer.
                                    int IsQuesSelect = ocVendor.CheckIsSelected(vVendorId, SQid, A1);
                                    if (IsQuesSelect == 0)
                                    {
                                        if (ocVendor.ErrorFlag == true)
                                        {
                                            throw new Exception(ocVendor.ErrorLog);
                                        }
                                    }

                                    int ischecked1 = 0;
                                    if (IsQuesSelect > 0)
                                    {
                                        ischecked1 = 1;
                                    }
                                    XmlElement Checkedflag1 = xmldoc.CreateElement("checked");
                                    Checkedflag1.InnerText = Convert.ToString(ischecked1);
                                    Answ1.AppendChild(Checkedflag1);
                                }

                                // Follow-ups of range type get the same checked flag and range
                                // trio as top-level range questions, appended to the Parent after
                                // its Ans containers, with the same -1, 100, 0 defaults when
                                // nothing is saved.
                                if (SQuestionFlag == 3)
                                {
                                    DataTable dtVQueAnsRange = ocVendor.GetVQueAnsRange(vVendorId, SQid);
                                    if (dtVQueAnsRange == null)
                                    {
                                        if (ocVendor.ErrorFlag == true)
                                        {
                                            throw new Exception(ocVendor.ErrorLog);
                                        }
                                    }
                                    int checkedflag = 0;
                                    if (dtVQueAnsRange.Rows.Count > 0)
                                    {
                                        checkedflag = 1;
                                        XmlElement RangeCheckedflag = xmldoc.CreateElement("checked");
                                        RangeCheckedflag.InnerText = Convert.ToString(checkedflag);
                                        Parent.AppendChild(RangeCheckedflag);

                                        foreach (DataRow drRange in dtVQueAnsRange.Rows)
                                        {
                                            int vId = Convert.ToInt32(drRange["Id"]);
                                            int vToRange = Convert.ToInt32(drRange["ToRange"]);
                                            int vFromRange = Convert.ToInt32(drRange["FromRange"]);

                                            XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                            VQueAnsRange.InnerText = Convert.ToString(vId);
                                            Parent.AppendChild(VQueAnsRange);

                                            XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                            ToRange.InnerText = Convert.ToString(vToRange);
                                            Parent.AppendChild(ToRange);

                                            XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                            FromRange.InnerText = Convert.ToString(vFromRange);
                                            Parent.AppendChild(FromRange);
                                        }
                                    }
                                    else
                                    {
                                        XmlElement RangeCheckedflag = xmldoc.CreateElement("checked");
                                        RangeCheckedflag.InnerText = Convert.ToString(checkedflag);
                                        Parent.AppendChild(RangeCheckedflag);

                                        XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                        VQueAnsRange.InnerText = Convert.ToString(-1);
                                        Parent.AppendChild(VQueAnsRange);

                                        XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                        ToRange.InnerText = Convert.ToString(100);
                                        Parent.AppendChild(ToRange);

                                        XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                        FromRange.InnerText = Convert.ToString(0);
                                        Parent.AppendChild(FromRange);
                                    }
                                }

                            }
                        }
                    }


                    // When no answer had a positive AnsValue, follow-ups are taken from
                    // GetQuesBypId by the question id and placed in a Parents element directly
                    // under Question; this Parents is added even when the lookup returns no rows.
                    if (IsSubQuestionExist == false)
                    {
                        DataTable dtPQ = ocVendor.GetQuesBypId(Qid);
                        if (dtPQ == null)
                        {
                            throw new Exception(ocVendor.ErrorLog);
                        }

                        XmlElement Parents = xmldoc.CreateElement("Parents");
                        Question.AppendChild(Parents);

                        // Each row becomes a Parent laid out like the answer-level ones: question
                        // fields, two Ans children with the answers in the second, and range
                        // elements for type 3.
                        foreach (DataRow pDr in dtPQ.Rows)
                        {
                            int PQid = Convert.ToInt32(pDr["QId"]);
                            string PQues = Convert.ToString(pDr["Ques"]);
                            int PQuestionFlag = Convert.ToInt32(pDr["QuesFlag"]);
                            int PParentId = Convert.ToInt32(pDr["PId"]);

                            XmlElement Parent = xmldoc.CreateElement("Parent");
                            Parents.AppendChild(Parent);


                            XmlElement QId = xmldoc.CreateElement("QId");
                            QId.InnerText = Convert.ToString(PQid);
                            Parent.AppendChild(QId);

                            XmlElement Quest = xmldoc.CreateElement("Ques");
                            Quest.InnerText = Convert.ToString(PQues);
                            Parent.AppendChild(Quest);

                            XmlElement QFlag = xmldoc.CreateElement("QuestionFlag");
                            QFlag.InnerText = Convert.ToString(PQuestionFlag);
                            Parent.AppendChild(QFlag);

                            XmlElement PID = xmldoc.CreateElement("ParentId");
                            PID.InnerText = Convert.ToString(PParentId);
                            Parent.AppendChild(PID);

                            if (IsSubQuestionExist == true)
                            {
                                XmlElement AnswerParantId = xmldoc.CreateElement("AnswerParantId");
                                AnswerParantId.InnerText = Convert.ToString(AnswerId);
                                Parent.AppendChild(AnswerParantId);
                            }

                            XmlElement Answers1 = xmldoc.CreateElement("Ans");
                            Parent.AppendChild(Answers1);

                            DataTable dtAns1 = ocVendor.GetAnsByQuesMastId(PQid);
                            if (dtAns1 == null)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }

                            XmlElement Answers11 = xmldoc.CreateElement("Ans");
                            Parent.AppendChild(Answers11);

                            foreach (DataRow drAns1 in dtAns1.Rows)
                            {
                                XmlElement Answ1 = xmldoc.CreateElement("Answ");
                                Answers11.AppendChild(Answ1);

                                int A1 = Convert.ToInt32(drAns1["Id"]);
                                string Ans1 = Convert.ToString(drAns1["Answer"]);

                                XmlElement AnswerId11 = xmldoc.CreateElement("AnswerId");
                                AnswerId11.InnerText = Convert.ToString(A1);
                                Answ1.AppendChild(AnswerId11);

                                XmlElement Answer1 = xmldoc.CreateElement("Answer");
                                Answer1.InnerText = Convert.ToString(Ans1);
                                Answ1.AppendChild(Answer1);

                                int IsQuesExistInAns = ocVendor.CheckIsSelected(vVendorId, PQid, A1);
                                if (IsQuesExistInAns == 0)
                                {
                                    if (ocVendor.ErrorFlag == true)
                                    {
                                        throw new Exception(ocVendor.ErrorLog);
                                    }
                                }

                                int ischecked1 = 0;
                                if (IsQuesExistInAns > 0)
                                {
                                    ischecked1 = 1;
                                }
                                XmlElement Checkedflag1 = xmldoc.CreateElement("checked");
                                Checkedflag1.InnerText = Convert.ToString(ischecked1);
                                Answ1.AppendChild(Checkedflag1);
                            }

                                // Range handling here matches the answer-level follow-ups and the
                                // top-level question; a change to one of the three range blocks in
                                // this method should be mirrored in the others to keep the layout
                                // uniform.
                                if (PQuestionFlag == 3)
                                {
                                    DataTable dtVQueAnsRange = ocVendor.GetVQueAnsRange(vVendorId, PQid);
                                    if (dtVQueAnsRange == null)
                                    {
                                        if (ocVendor.ErrorFlag == true)
                                        {
                                            throw new Exception(ocVendor.ErrorLog);
                                        }
                                    }
                                    int checkedflag = 0;
                                    if (dtVQueAnsRange.Rows.Count > 0)
                                    {
                                        checkedflag = 1;
                                        XmlElement Checkedflag = xmldoc.CreateElement("checked");
                                        Checkedflag.InnerText = Convert.ToString(checkedflag);
                                        Parent.AppendChild(Checkedflag);

                                        foreach (DataRow drRange in dtVQueAnsRange.Rows)
                                        {
                                            int vId = Convert.ToInt32(drRange["Id"]);
                                            int vToRange = Convert.ToInt32(drRange["ToRange"]);
                                            int vFromRange = Convert.ToInt32(drRange["FromRange"]);

                                            XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                            VQueAnsRange.InnerText = Convert.ToString(vId);
                                            Parent.AppendChild(VQueAnsRange);

                                            XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                            ToRange.InnerText = Convert.ToString(vToRange);
                                            Parent.AppendChild(ToRange);

                                            XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                            FromRange.InnerText = Convert.ToString(vFromRange);
                                            Parent.AppendChild(FromRange);
                                        }
                                    }
                                    else
                                    {
                                        XmlElement Checkedflag = xmldoc.CreateElement("checked");
                                        Checkedflag.InnerText = Convert.ToString(checkedflag);
                                        Parent.AppendChild(Checkedflag);

                                        XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                        VQueAnsRange.InnerText = Convert.ToString(-1);
                                        Parent.AppendChild(VQueAnsRange);

                                        XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                        ToRange.InnerText = Convert.ToString(100);
                                        Parent.AppendChild(ToRange);

                                        XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                        FromRange.InnerText = Convert.ToString(0);
                                        Parent.AppendChild(FromRange);
                                    }
                                }
                        }

                    }
                }



                // The file is saved once after all questions are processed, so a failed lookup
                // anywhere in the nested loops leaves the file at filepath unchanged.
                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                // ErrorFlag is set here even though it was not cleared on entry, so after a
                // failure it reflects this call.
                cErrorFlag = true;
                cErrorLog = "GetQuesAnsByCatId :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Builds the same questionnaire XML layout as GetQuesAnsByCatId from the same lookups. It
        /// differs in calling ClearErrors on entry and in throwing on a null question table or a
        /// null top-level answer table without checking VendorData's ErrorFlag. Its catch stores
        /// the message under the GetQuesAnsByCatId prefix.
        /// </summary>
        public Boolean GetQuesAnsByCatIdOLD(int vCatId, string filepath, int vVendorId)
        {
            try
            {
                ClearErrors();
                DataTable dtQues = ocVendor.GetQuesByCatId(vCatId);
                // Any null question table counts as failure here, whereas GetQuesAnsByCatId throws
                // only when ErrorFlag is also set.
                if (dtQues == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Questions");
                xmldoc.AppendChild(root);

                foreach (DataRow drQues in dtQues.Rows)
                {
                    XmlElement Question = xmldoc.CreateElement("Question");
                    root.AppendChild(Question);

                    int Qid = Convert.ToInt32(drQues["Id"]);
                    string Ques = Convert.ToString(drQues["Question"]);
                    int QuestionFlag = Convert.ToInt32(drQues["QuestionFlag"]);
                    int ParentId = Convert.ToInt32(drQues["ParentId"]);

                    XmlElement QIdElem = xmldoc.CreateElement("QId");
                    QIdElem.InnerText = Convert.ToString(Qid);
                    Question.AppendChild(QIdElem);

                    XmlElement QuestElem = xmldoc.CreateElement("Ques");
                    QuestElem.InnerText = Convert.ToString(Ques);
                    Question.AppendChild(QuestElem);

                    XmlElement QFlagElem = xmldoc.CreateElement("QuestionFlag");
                    QFlagElem.InnerText = Convert.ToString(QuestionFlag);
                    Question.AppendChild(QFlagElem);

                    XmlElement PIDElem = xmldoc.CreateElement("ParentId");
                    PIDElem.InnerText = Convert.ToString(ParentId);
                    Question.AppendChild(PIDElem);

                    XmlElement Answers = xmldoc.CreateElement("Ans");
                    Question.AppendChild(Answers);

                    // The top-level range block matches GetQuesAnsByCatId: saved ranges give
                    // checked 1 with one trio per row, none gives checked 0 and the -1, 100, 0
                    // default trio.
                    if (QuestionFlag == 3)
                    {
                        DataTable dtVQueAnsRange = ocVendor.GetVQueAnsRange(vVendorId, Qid);
                        if (dtVQueAnsRange == null)
                        {
                            if (ocVendor.ErrorFlag == true)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }
                        }
                        int checkedflag = 0;
                        if (dtVQueAnsRange.Rows.Count > 0)
                        {
                            checkedflag = 1;
                            XmlElement Checkedflag = xmldoc.CreateElement("checked");
                            Checkedflag.InnerText = Convert.ToString(checkedflag);
                            Question.AppendChild(Checkedflag);

                            foreach (DataRow drRange in dtVQueAnsRange.Rows)
                            {
                                int vId = Convert.ToInt32(drRange["Id"]);
                                int vToRange = Convert.ToInt32(drRange["ToRange"]);
                                int vFromRange = Convert.ToInt32(drRange["FromRange"]);

                                XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                VQueAnsRange.InnerText = Convert.ToString(vId);
                                Question.AppendChild(VQueAnsRange);

                                XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                ToRange.InnerText = Convert.ToString(vToRange);
                                Question.AppendChild(ToRange);

                                XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                FromRange.InnerText = Convert.ToString(vFromRange);
                                Question.AppendChild(FromRange);
                            }
                        }
                        else
                        {
                            XmlElement Checkedflag = xmldoc.CreateElement("checked");
                            Checkedflag.InnerText = Convert.ToString(checkedflag);
                            Question.AppendChild(Checkedflag);

                            XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                            VQueAnsRange.InnerText = Convert.ToString(-1);
                            Question.AppendChild(VQueAnsRange);

                            XmlElement ToRange = xmldoc.CreateElement("ToRange");
                            ToRange.InnerText = Convert.ToString(100);
                            Question.AppendChild(ToRange);

                            XmlElement FromRange = xmldoc.CreateElement("FromRange");
                            FromRange.InnerText = Convert.ToString(0);
                            Question.AppendChild(FromRange);
                        }
                    }

                    DataTable dtAns = ocVendor.GetAnsByQuesMastId(Qid);
                    // A null answer table throws directly; in GetQuesAnsByCatId the same condition
                    // throws only with ErrorFlag set.
                    if (dtAns == null)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                    Boolean IsSubQuestionExist = false;
                    int AnswerId = 0;
                    foreach (DataRow drAns in dtAns.Rows)
                    {
                        int AId = Convert.ToInt32(drAns["Id"]);
                        string Ans = Convert.ToString(drAns["Answer"]);
                        int AnsValue = Convert.ToInt32(drAns["AnsValue"]);
                        // As in GetQuesAnsByCatId, the flag and AnswerId carry over between
                        // answers, so follow-ups under a later answer with AnsValue 0 are tagged
                        // with an earlier answer's id.
                        if (AnsValue > 0)
                        {
                            IsSubQuestionExist = true;
                            AnswerId = AId;
                        }

                        XmlElement Answ = xmldoc.CreateElement("Answ");
                        Answers.AppendChild(Answ);

                        XmlElement AnswerId1 = xmldoc.CreateElement("AnswerId");
                        AnswerId1.InnerText = Convert.ToString(AId);
                        Answ.AppendChild(AnswerId1);

                        XmlElement Answer = xmldoc.CreateElement("Answer");
                        Answer.InnerText = Convert.ToString(Ans);
                        Answ.AppendChild(Answer);

                        int IsQuesSelected = ocVendor.CheckIsSelected(vVendorId, Qid, AId);
                        if (IsQuesSelected == 0)
                        {
                            if (ocVendor.ErrorFlag == true)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }
                        }
                        
                        int ischecked = 0;
                        if (IsQuesSelected > 0)
                        {
                            ischecked = 1;
                        }
                        XmlElement Checkedflag = xmldoc.CreateElement("checked");
                        Checkedflag.InnerText = Convert.ToString(ischecked);
                        Answ.AppendChild(Checkedflag);

                        DataTable dtSubQue = ocVendor.GetSubQueByAnsValue(Qid, AnsValue);
                        if (dtSubQue == null)
                        {
                            if (ocVendor.ErrorFlag == true)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }
                        }
                        // Follow-ups reached by AnsValue are nested under the answer's own Parents
                        // element rather than under Question.
                        if (dtSubQue.Rows.Count > 0)
                        {
                            XmlElement Parents = xmldoc.CreateElement("Parents");
                            Answ.AppendChild(Parents);

                            foreach (DataRow SDr in dtSubQue.Rows)
                            {
                                int SQid = Convert.ToInt32(SDr["VQueMastId"]);
                                string SQues = Convert.ToString(SDr["Question"]);
                                int SQuestionFlag = Convert.ToInt32(SDr["Question_Flag"]);
                                int SParentId = Convert.ToInt32(SDr["ParentId"]);

                                XmlElement Parent = xmldoc.CreateElement("Parent");
                                Parents.AppendChild(Parent);


                                XmlElement QId = xmldoc.CreateElement("QId");
                                QId.InnerText = Convert.ToString(SQid);
                                Parent.AppendChild(QId);

                                XmlElement Quest = xmldoc.CreateElement("Ques");
                                Quest.InnerText = Convert.ToString(SQues);
                                Parent.AppendChild(Quest);

                                XmlElement QFlag = xmldoc.CreateElement("QuestionFlag");
                                QFlag.InnerText = Convert.ToString(SQuestionFlag);
                                Parent.AppendChild(QFlag);

                                XmlElement PID = xmldoc.CreateElement("ParentId");
                                PID.InnerText = Convert.ToString(SParentId);
                                Parent.AppendChild(PID);

                                if (IsSubQuestionExist == true)
                                {
                                    XmlElement AnswerParantId = xmldoc.CreateElement("AnswerParantId");
                                    AnswerParantId.InnerText = Convert.ToString(AnswerId);
                                    Parent.AppendChild(AnswerParantId);
                                }

                                XmlElement Answers1 = xmldoc.CreateElement("Ans");
                                Parent.AppendChild(Answers1);

                                DataTable dtAns1 = ocVendor.GetAnsByQuesMastId(SQid);
                                if (dtAns1 == null)
                                {
                                    throw new Exception(ocVendor.ErrorLog);
                                }

                                // As above, the first Ans of a Parent stays empty and the answers
                                // go into this second one.
                                XmlElement Answers11 = xmldoc.CreateElement("Ans");
                                Parent.AppendChild(Answers11);

                                foreach (DataRow drAns1 in dtAns1.Rows)
                                {
                                    XmlElement Answ1 = xmldoc.CreateElement("Answ");
                                    Answers11.AppendChild(Answ1);

                                    int A1 = Convert.ToInt32(drAns1["Id"]);
                                    string Ans1 = Convert.ToString(drAns1["Answer"]);

                                    XmlElement AnswerId11 = xmldoc.CreateElement("AnswerId");
                                    AnswerId11.InnerText = Convert.ToString(A1);
                                    Answ1.AppendChild(AnswerId11);

                                    XmlElement Answer1 = xmldoc.CreateElement("Answer");
                                    Answer1.InnerText = Convert.ToString(Ans1);
                                    Answ1.AppendChild(Answer1);

                                    int IsQuesSelect = ocVendor.CheckIsSelected(vVendorId, SQid,A1);
                                    if (IsQuesSelect == 0)
                                    {
                                        if (ocVendor.ErrorFlag == true)
                                        {
                                            throw new Exception(ocVendor.ErrorLog);
                                        }
                                    }

                                    int ischecked1 = 0;
                                    if (IsQuesSelect > 0)
                                    {
                                        ischecked1 = 1;
                                    }
                                    XmlElement Checkedflag1 = xmldoc.CreateElement("checked");
                                    Checkedflag1.InnerText = Convert.ToString(ischecked1);
                                    Answ1.AppendChild(Checkedflag1);
                                }

                                if (SQuestionFlag == 3)
                                {
                                    DataTable dtVQueAnsRange = ocVendor.GetVQueAnsRange(vVendorId, SQid);
                                    if (dtVQueAnsRange == null)
                                    {
                                        if (ocVendor.ErrorFlag == true)
                                        {
                                            throw new Exception(ocVendor.ErrorLog);
                                        }
                                    }
                                    int checkedflag = 0;
                                    if (dtVQueAnsRange.Rows.Count > 0)
                                    {
                                        checkedflag = 1;
                                        XmlElement RangeCheckedflag = xmldoc.CreateElement("checked");
                                        RangeCheckedflag.InnerText = Convert.ToString(checkedflag);
                                        Parent.AppendChild(RangeCheckedflag);

                                        foreach (DataRow drRange in dtVQueAnsRange.Rows)
                                        {
                                            int vId = Convert.ToInt32(drRange["Id"]);
                                            int vToRange = Convert.ToInt32(drRange["ToRange"]);
                                            int vFromRange = Convert.ToInt32(drRange["FromRange"]);

                                            XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                            VQueAnsRange.InnerText = Convert.ToString(vId);
                                            Parent.AppendChild(VQueAnsRange);

                                            XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                            ToRange.InnerText = Convert.ToString(vToRange);
                                            Parent.AppendChild(ToRange);

                                            XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                            FromRange.InnerText = Convert.ToString(vFromRange);
                                            Parent.AppendChild(FromRange);
                                        }
                                    }
                                    else
                                    {
                                        XmlElement RangeCheckedflag = xmldoc.CreateElement("checked");
                                        RangeCheckedflag.InnerText = Convert.ToString(checkedflag);
                                        Parent.AppendChild(RangeCheckedflag);

                                        XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                        VQueAnsRange.InnerText = Convert.ToString(-1);
                                        Parent.AppendChild(VQueAnsRange);

                                        XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                        ToRange.InnerText = Convert.ToString(100);
                                        Parent.AppendChild(ToRange);

                                        XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                        FromRange.InnerText = Convert.ToString(0);
                                        Parent.AppendChild(FromRange);
                                    }
                                }

                            }
                        }
                    }


                    // Fallback lookup by question id, used only when no answer carried a positive
                    // AnsValue.
                    if (IsSubQuestionExist == false)
                    {
                        DataTable dtPQ = ocVendor.GetQuesBypId(Qid);
                        if (dtPQ == null)
                        {
                            throw new Exception(ocVendor.ErrorLog);
                        }

                        XmlElement Parents = xmldoc.CreateElement("Parents");
                        Question.AppendChild(Parents);

                        foreach (DataRow pDr in dtPQ.Rows)
                        {
                            int PQid = Convert.ToInt32(pDr["QId"]);
                            string PQues = Convert.ToString(pDr["Ques"]);
                            int PQuestionFlag = Convert.ToInt32(pDr["QuesFlag"]);
                            int PParentId = Convert.ToInt32(pDr["PId"]);

                            XmlElement Parent = xmldoc.CreateElement("Parent");
                            Parents.AppendChild(Parent);


                            XmlElement QId = xmldoc.CreateElement("QId");
                            QId.InnerText = Convert.ToString(PQid);
                            Parent.AppendChild(QId);

                            XmlElement Quest = xmldoc.CreateElement("Ques");
                            Quest.InnerText = Convert.ToString(PQues);
                            Parent.AppendChild(Quest);

                            XmlElement QFlag = xmldoc.CreateElement("QuestionFlag");
                            QFlag.InnerText = Convert.ToString(PQuestionFlag);
                            Parent.AppendChild(QFlag);

                            XmlElement PID = xmldoc.CreateElement("ParentId");
                            PID.InnerText = Convert.ToString(PParentId);
                            Parent.AppendChild(PID);

                            if (IsSubQuestionExist == true)
                            {
                                XmlElement AnswerParantId = xmldoc.CreateElement("AnswerParantId");
                                AnswerParantId.InnerText = Convert.ToString(AnswerId);
                                Parent.AppendChild(AnswerParantId);
                            }

                            XmlElement Answers1 = xmldoc.CreateElement("Ans");
                            Parent.AppendChild(Answers1);

                            DataTable dtAns1 = ocVendor.GetAnsByQuesMastId(PQid);
                            if (dtAns1 == null)
                            {
                                throw new Exception(ocVendor.ErrorLog);
                            }

                            XmlElement Answers11 = xmldoc.CreateElement("Ans");
                            Parent.AppendChild(Answers11);

                            foreach (DataRow drAns1 in dtAns1.Rows)
                            {
                                XmlElement Answ1 = xmldoc.CreateElement("Answ");
                                Answers11.AppendChild(Answ1);

                                int A1 = Convert.ToInt32(drAns1["Id"]);
                                string Ans1 = Convert.ToString(drAns1["Answer"]);

                                XmlElement AnswerId11 = xmldoc.CreateElement("AnswerId");
                                AnswerId11.InnerText = Convert.ToString(A1);
                                Answ1.AppendChild(AnswerId11);

                                XmlElement Answer1 = xmldoc.CreateElement("Answer");
                                Answer1.InnerText = Convert.ToString(Ans1);
                                Answ1.AppendChild(Answer1);

                                int IsQuesExistInAns = ocVendor.CheckIsSelected(vVendorId, PQid, A1);
                                if (IsQuesExistInAns == 0)
                                {
                                    if (ocVendor.ErrorFlag == true)
                                    {
                                        throw new Exception(ocVendor.ErrorLog);
                                    }
                                }

                                int ischecked1 = 0;
                                if (IsQuesExistInAns > 0)
                                {
                                    ischecked1 = 1;
                                }
                                XmlElement Checkedflag1 = xmldoc.CreateElement("checked");
                                Checkedflag1.InnerText = Convert.ToString(ischecked1);
                                Answ1.AppendChild(Checkedflag1);
                            }

                            if (PQuestionFlag == 3)
                            {
                                DataTable dtVQueAnsRange = ocVendor.GetVQueAnsRange(vVendorId, PQid);
                                if (dtVQueAnsRange == null)
                                {
                                    if (ocVendor.ErrorFlag == true)
                                    {
                                        throw new Exception(ocVendor.ErrorLog);
                                    }
                                }
                                int checkedflag = 0;
                                if (dtVQueAnsRange.Rows.Count > 0)
                                {
                                    checkedflag = 1;
                                    XmlElement Checkedflag = xmldoc.CreateElement("checked");
                                    Checkedflag.InnerText = Convert.ToString(checkedflag);
                                    Parent.AppendChild(Checkedflag);

                                    foreach (DataRow drRange in dtVQueAnsRange.Rows)
                                    {
                                        int vId = Convert.ToInt32(drRange["Id"]);
                                        int vToRange = Convert.ToInt32(drRange["ToRange"]);
                                        int vFromRange = Convert.ToInt32(drRange["FromRange"]);

                                        XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                        VQueAnsRange.InnerText = Convert.ToString(vId);
                                        Parent.AppendChild(VQueAnsRange);

                                        XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                        ToRange.InnerText = Convert.ToString(vToRange);
                                        Parent.AppendChild(ToRange);

                                        XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                        FromRange.InnerText = Convert.ToString(vFromRange);
                                        Parent.AppendChild(FromRange);
                                    }
                                }
                                else
                                {
                                    XmlElement Checkedflag = xmldoc.CreateElement("checked");
                                    Checkedflag.InnerText = Convert.ToString(checkedflag);
                                    Parent.AppendChild(Checkedflag);

                                    XmlElement VQueAnsRange = xmldoc.CreateElement("VQueAnsRange");
                                    VQueAnsRange.InnerText = Convert.ToString(-1);
                                    Parent.AppendChild(VQueAnsRange);

                                    XmlElement ToRange = xmldoc.CreateElement("ToRange");
                                    ToRange.InnerText = Convert.ToString(100);
                                    Parent.AppendChild(ToRange);

                                    XmlElement FromRange = xmldoc.CreateElement("FromRange");
                                    FromRange.InnerText = Convert.ToString(0);
                                    Parent.AppendChild(FromRange);
                                }
                            }
                        }

                    }
                }



                // A single save after the loop, so partial output is never written to filepath.
                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetQuesAnsByCatId :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes each category with its id, name and VendorCount, where the count is the number of
        /// rows GetVendorByCateId returns for that category. One vendor query runs per category
        /// row, and a null table, whether categories or vendors, throws regardless of ErrorFlag.
        /// </summary>
        public Boolean GetCategoryVendor(string filepath)
        {
            try
            {
                ClearErrors();
                DataTable dt = ocVendor.GetCategoryMaster();
                if (dt == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Categories");
                xmldoc.AppendChild(root);

                foreach (DataRow dr in dt.Rows)
                {
                    XmlElement Category = xmldoc.CreateElement("Category");
                    root.AppendChild(Category);

                    XmlElement CategoryId = xmldoc.CreateElement("CategoryId");
                    // CategoryId is copied as text here and parsed to int below; a DBNull id gives
                    // an empty CategoryId element and then fails the parse.
                    CategoryId.InnerText = Convert.ToString(dr["CategoryId"]);
                    Category.AppendChild(CategoryId);


                    XmlElement CategoryName = xmldoc.CreateElement("CategoryName");
                    CategoryName.InnerText = Convert.ToString(dr["CategoryName"]);
                    Category.AppendChild(CategoryName);

                    int CatId = Convert.ToInt32(dr["CategoryId"]);

                    DataTable dt1 = ocVendor.GetVendorByCateId(CatId);
                    if (dt1 == null)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                    // A category whose vendor table has 8 rows gets VendorCount 8; an empty table
                    // gives 0.
                    int Count = dt1.Rows.Count;

                    XmlElement VendorCount = xmldoc.CreateElement("VendorCount");
                    VendorCount.InnerText = Convert.ToString(Count);
                    Category.AppendChild(VendorCount);
                }



                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetCategoryVendor :" + ex.Message;
                return false;
            }
        }



        /// <summary>
        /// Writes, for one event and user, every category that appears in either the
        /// GetEventUserVendor table or the GetEventUserVendorBook table, with how many rows each
        /// table holds for that category. Categories from both tables are merged first, then each
        /// category is counted against both full tables.
        /// </summary>
        public Boolean GetEventUserVendorCount(int vEventId, int vUserId, string filepath)
        {
            try
            {
                ClearErrors();
                // Both source tables are required; either one null throws regardless of ErrorFlag.
                DataTable dtAllVendor = ocVendor.GetEventUserVendor(vEventId, vUserId);
                if (dtAllVendor == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }
                
                DataTable dtBookVendor = ocVendor.GetEventUserVendorBook(vEventId, vUserId);
                if (dtBookVendor == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }
                // ToTable with distinct true keeps one row per CategoryId and CategoryName pair,
                // in that column order, which the Rows.Add call below relies on.
                DataTable dt = dtAllVendor.DefaultView.ToTable(true, new string[] { "CategoryId", "CategoryName" });
                DataTable dt1 = dtBookVendor.DefaultView.ToTable(true, new string[] { "CategoryId", "CategoryName" });

                // Adds booked categories missing from the first list. Example: first list {5, 7},
                // booked list {5, 9}; only 9 is added, giving 5, 7, 9 in that order.
                foreach (DataRow dr in dt1.Rows)
                {
                    int CatId = Convert.ToInt32(dr["CategoryId"]);
                    string CatName = Convert.ToString(dr["CategoryName"]);
                    // The filter compares CategoryId with a quoted literal built from the integer,
                    // for example CategoryId='9'.
                    DataRow[] vdt = dt.Select("CategoryId='" + CatId + "'");
                    if (vdt.Length == 0)
                    {
                        // Values are placed by position, CategoryId then CategoryName, matching
                        // the columns chosen in ToTable.
                        dt.Rows.Add(CatId, CatName);
                    }
                }
                
                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Vendors");
                xmldoc.AppendChild(root);

                foreach (DataRow dr1 in dt.Rows)
                {
                    int CatId1 = Convert.ToInt32(dr1["CategoryId"]);
                    string CatName1 = Convert.ToString(dr1["CategoryName"]);

                    XmlElement Category = xmldoc.CreateElement("Vendor");
                    root.AppendChild(Category);

                    // Counts come from the full tables, not the distinct lists. Example: three
                    // GetEventUserVendor rows and one booked row in category 5 give VendorCount 3
                    // and VendorBook 1; category 9, present only in the booked table, gives
                    // VendorCount 0.
                    DataRow[] vdt = dtAllVendor.Select("CategoryId='" + CatId1 + "'");
                    int Count = vdt.Length;

                    DataRow[] vdt1 = dtBookVendor.Select("CategoryId='" + CatId1 + "'");
                    int Count1 = vdt1.Length;


                    XmlElement CategoryId = xmldoc.CreateElement("CategoryId");
                    CategoryId.InnerText = Convert.ToString(CatId1);
                    Category.AppendChild(CategoryId);


                    XmlElement CategoryName = xmldoc.CreateElement("CategoryName");
                    CategoryName.InnerText = Convert.ToString(CatName1);
                    Category.AppendChild(CategoryName);

                    XmlElement VendorCount = xmldoc.CreateElement("VendorCount");
                    VendorCount.InnerText = Convert.ToString(Count);
                    Category.AppendChild(VendorCount);

                    XmlElement VendorBook = xmldoc.CreateElement("VendorBook");
                    VendorBook.InnerText = Convert.ToString(Count1);
                    Category.AppendChild(VendorBook);
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetEventUserVendorCount :" + ex.Message;
                return false;
            }
        }



        /// <summary>
        /// Writes the vendors of one category, optionally narrowed by capacity ids, each with
        /// contact and address fields, an image URL, and LikeFlag and BookFlag showing whether the
        /// vendor appears in the event user's GetEventUserVendorDetails and GetEventUserBookVendor
        /// tables. All three tables are fetched before the document is built, and each null result
        /// throws without an ErrorFlag check.
        /// </summary>
        public Boolean GetVendorsList(int vCategoryId,int vEventId,int vUserId,string vCapacityIds, string filepath)
        {
            try
            {
                ClearErrors();
                // The empty table is only a placeholder; both branches below replace it with
                // VendorData's result.
                DataTable dt = new DataTable(); ;

                // Only an exactly empty string selects the unfiltered lookup; null or any other
                // text, even whitespace, is passed to GetVendorCateIdCapacity.
                if (vCapacityIds == string.Empty)
                {
                    dt = ocVendor.GetVendorByCateId(vCategoryId);
                    if (dt == null)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                else
                {
                    dt = ocVendor.GetVendorCateIdCapacity(vCategoryId, vCapacityIds);
                    if (dt == null)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }

                // The last argument is an empty string, as in every call to
                // GetEventUserVendorDetails in this class.
                DataTable dtAllVendor = ocVendor.GetEventUserVendorDetails(vCategoryId, vEventId, vUserId, "");
                if (dtAllVendor == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                DataTable dtBookVendor = ocVendor.GetEventUserBookVendor(vCategoryId, vEventId, vUserId);
                if (dtBookVendor == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Vendors");
                xmldoc.AppendChild(root);

                foreach (DataRow dr in dt.Rows)
                {
                    XmlElement VendorDetails = xmldoc.CreateElement("Vendor");
                    root.AppendChild(VendorDetails);

                    int vnId = Convert.ToInt32(dr["VendorId"]);

                    XmlElement VendorId = xmldoc.CreateElement("VendorId");
                    VendorId.InnerText = Convert.ToString(dr["VendorId"]);
                    VendorDetails.AppendChild(VendorId);

                    XmlElement VendorName = xmldoc.CreateElement("VendorName");
                    VendorName.InnerText = Convert.ToString(dr["VendorName"]);
                    VendorDetails.AppendChild(VendorName);

                    XmlElement CategoryId = xmldoc.CreateElement("CategoryId");
                    CategoryId.InnerText = Convert.ToString(dr["CategoryId"]);
                    VendorDetails.AppendChild(CategoryId);

                    XmlElement CategoryName = xmldoc.CreateElement("CategoryName");
                    CategoryName.InnerText = Convert.ToString(dr["CategoryName"]);
                    VendorDetails.AppendChild(CategoryName);

                    XmlElement WedSite = xmldoc.CreateElement("WedSite");
                    WedSite.InnerText = Convert.ToString(dr["WedSite"]);
                    VendorDetails.AppendChild(WedSite);

                    XmlElement EmailAddress = xmldoc.CreateElement("EmailAddress");
                    EmailAddress.InnerText = Convert.ToString(dr["EmailAddress"]);
                    VendorDetails.AppendChild(EmailAddress);

                    XmlElement Telephone = xmldoc.CreateElement("Telephone");
                    Telephone.InnerText = Convert.ToString(dr["Telephone"]);
                    VendorDetails.AppendChild(Telephone);

                    XmlElement CountryCode = xmldoc.CreateElement("CountryCode");
                    CountryCode.InnerText = Convert.ToString(dr["CountryCode"]);
                    VendorDetails.AppendChild(CountryCode);

                    XmlElement BuildingName = xmldoc.CreateElement("BuildingName");
                    BuildingName.InnerText = Convert.ToString(dr["BuildingName"]);
                    VendorDetails.AppendChild(BuildingName);

                    XmlElement Locality = xmldoc.CreateElement("Locality");
                    Locality.InnerText = Convert.ToString(dr["Locality"]);
                    VendorDetails.AppendChild(Locality);

                    XmlElement Country = xmldoc.CreateElement("Country");
                    Country.InnerText = Convert.ToString(dr["Country"]);
                    VendorDetails.AppendChild(Country);

                    XmlElement PostTown = xmldoc.CreateElement("PostTown");
                    PostTown.InnerText = Convert.ToString(dr["PostTown"]);
                    VendorDetails.AppendChild(PostTown);

                    XmlElement PostCode = xmldoc.CreateElement("PostCode");
                    PostCode.InnerText = Convert.ToString(dr["PostCode"]);
                    VendorDetails.AppendChild(PostCode);

                    // Element name and column key are both spelled Logitude; change them together
                    // with whatever reads the file.
                    XmlElement Longitude = xmldoc.CreateElement("Logitude");
                    Longitude.InnerText = Convert.ToString(dr["Logitude"]);
                    VendorDetails.AppendChild(Longitude);

                    XmlElement Latitude = xmldoc.CreateElement("Latitude");
                    Latitude.InnerText = Convert.ToString(dr["Latitude"]);
                    VendorDetails.AppendChild(Latitude);

                    XmlElement Capacity = xmldoc.CreateElement("Capacity");
                    Capacity.InnerText = Convert.ToString(dr["Capacity"]);
                    VendorDetails.AppendChild(Capacity);

                    XmlElement VendorImage = xmldoc.CreateElement("VendorImage");
                    VendorImage.InnerText = Convert.ToString(dr["VendorImage"]);
                    VendorDetails.AppendChild(VendorImage);

                    string imgNam = Convert.ToString(dr["VendorImage"]);
                    string imgPath = string.Empty;
                    if (imgNam != "")
                    {
                        // This list builds image URLs from a literal base rather than
                        // ocComm.GetURL(), so a change to GetURL alters ImageURL in the search,
                        // detail and image methods but not here.
                        string vWebUrl = "https://files.example/Vendor";
                        imgPath = vWebUrl + "//" + vnId + "//" + imgNam;
                    }

                    // ImageURL is always written, empty when the row has no image name, unlike the
                    // optional ImagePath of promotions.
                    XmlElement ImagePath = xmldoc.CreateElement("ImageURL");
                    ImagePath.InnerText = Convert.ToString(imgPath);
                    VendorDetails.AppendChild(ImagePath);
                    
                    
                    
                    XmlElement LikeFlags = xmldoc.CreateElement("LikeFlag");
                    VendorDetails.AppendChild(LikeFlags);

                    // LikeFlag is 1 when the vendor id occurs anywhere in the
                    // GetEventUserVendorDetails table for this category, event and user, otherwise
                    // 0; several matching rows still give 1.
                    DataRow[] vdt = dtAllVendor.Select("VendorId='" + vnId + "'");
                    if (vdt.Length > 0)
                    {
                        LikeFlags.InnerText = Convert.ToString(1);
                    }
                    else
                    {
                        LikeFlags.InnerText = Convert.ToString(0);
                    }

                    XmlElement BookFlag = xmldoc.CreateElement("BookFlag");
                    VendorDetails.AppendChild(BookFlag);

                    // BookFlag applies the same test to the booked-vendor table; the two flags are
                    // independent, so a vendor can have either, both or neither set.
                    DataRow[] vdt1 = dtBookVendor.Select("VendorId='" + vnId + "'");
                    if (vdt1.Length > 0)
                    {
                        BookFlag.InnerText = Convert.ToString(1);
                    }
                    else
                    {
                        BookFlag.InnerText = Convert.ToString(0);
                    }
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorsList :" + ex.Message;
                return false;
            }
        }



        /// <summary>
        /// Writes vendors matching a search string within a category, in the GetVendorsList Vendor
        /// layout plus a BuildingRoad field, with image URLs based on ocComm.GetURL(). LikeFlag and
        /// BookFlag are computed against the event user's tables exactly as in the list.
        /// </summary>
        public Boolean GetVendorSearch(int vCategoryId, string vSearchStr, int vEventId, int vUserId, string filepath)
        {
            try
            {
                ClearErrors();

                // vSearchStr is passed unchanged; how it matches is decided inside
                // VendorData.GetVendorSearch.
                DataTable dt = ocVendor.GetVendorSearch(vCategoryId,vSearchStr);
                if (dt == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }
                
                DataTable dt1 = ocVendor.GetEventUserVendorDetails(vCategoryId,vEventId, vUserId,"");
                if (dt1 == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                DataTable dt2 = ocVendor.GetEventUserBookVendor(vCategoryId, vEventId, vUserId);
                if (dt2 == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Vendors");
                xmldoc.AppendChild(root);

                foreach (DataRow dr in dt.Rows)
                {
                    int vnId = Convert.ToInt32(dr["VendorId"]);

                    XmlElement VendorDetails = xmldoc.CreateElement("Vendor");
                    root.AppendChild(VendorDetails);

                    XmlElement VendorId = xmldoc.CreateElement("VendorId");
                    VendorId.InnerText = Convert.ToString(dr["VendorId"]);
                    VendorDetails.AppendChild(VendorId);

                    XmlElement VendorName = xmldoc.CreateElement("VendorName");
                    VendorName.InnerText = Convert.ToString(dr["VendorName"]);
                    VendorDetails.AppendChild(VendorName);

                    XmlElement CategoryId = xmldoc.CreateElement("CategoryId");
                    CategoryId.InnerText = Convert.ToString(dr["CategoryId"]);
                    VendorDetails.AppendChild(CategoryId);

                    XmlElement CategoryName = xmldoc.CreateElement("CategoryName");
                    CategoryName.InnerText = Convert.ToString(dr["CategoryName"]);
                    VendorDetails.AppendChild(CategoryName);

                    XmlElement WedSite = xmldoc.CreateElement("WedSite");
                    WedSite.InnerText = Convert.ToString(dr["WedSite"]);
                    VendorDetails.AppendChild(WedSite);

                    XmlElement EmailAddress = xmldoc.CreateElement("EmailAddress");
                    EmailAddress.InnerText = Convert.ToString(dr["EmailAddress"]);
                    VendorDetails.AppendChild(EmailAddress);

                    XmlElement Telephone = xmldoc.CreateElement("Telephone");
                    Telephone.InnerText = Convert.ToString(dr["Telephone"]);
                    VendorDetails.AppendChild(Telephone);

                    XmlElement CountryCode = xmldoc.CreateElement("CountryCode");
                    CountryCode.InnerText = Convert.ToString(dr["CountryCode"]);
                    VendorDetails.AppendChild(CountryCode);

                    XmlElement BuildingName = xmldoc.CreateElement("BuildingName");
                    BuildingName.InnerText = Convert.ToString(dr["BuildingName"]);
                    VendorDetails.AppendChild(BuildingName);

                    // BuildingRoad sits between BuildingName and Locality; GetVendorsList has no
                    // such element, so a reader shared by both outputs must allow it to be
                    // missing.
                    XmlElement BuildingRoad = xmldoc.CreateElement("BuildingRoad");
                    BuildingRoad.InnerText = Convert.ToString(dr["BuildingRoad"]);
                    VendorDetails.AppendChild(BuildingRoad);

                    XmlElement Locality = xmldoc.CreateElement("Locality");
                    Locality.InnerText = Convert.ToString(dr["Locality"]);
                    VendorDetails.AppendChild(Locality);

                    XmlElement Country = xmldoc.CreateElement("Country");
                    Country.InnerText = Convert.ToString(dr["Country"]);
                    VendorDetails.AppendChild(Country);

                    XmlElement PostTown = xmldoc.CreateElement("PostTown");
                    PostTown.InnerText = Convert.ToString(dr["PostTown"]);
                    VendorDetails.AppendChild(PostTown);

                    XmlElement PostCode = xmldoc.CreateElement("PostCode");
                    PostCode.InnerText = Convert.ToString(dr["PostCode"]);
                    VendorDetails.AppendChild(PostCode);

                    XmlElement Longitude = xmldoc.CreateElement("Logitude");
                    Longitude.InnerText = Convert.ToString(dr["Logitude"]);
                    VendorDetails.AppendChild(Longitude);

                    XmlElement Latitude = xmldoc.CreateElement("Latitude");
                    Latitude.InnerText = Convert.ToString(dr["Latitude"]);
                    VendorDetails.AppendChild(Latitude);

                    XmlElement Capacity = xmldoc.CreateElement("Capacity");
                    Capacity.InnerText = Convert.ToString(dr["Capacity"]);
                    VendorDetails.AppendChild(Capacity);

                    XmlElement VendorImage = xmldoc.CreateElement("VendorImage");
                    VendorImage.InnerText = Convert.ToString(dr["VendorImage"]);
                    VendorDetails.AppendChild(VendorImage);

                    string imgNam = Convert.ToString(dr["VendorImage"]);
                    string imgPath = string.Empty;
                    if (imgNam != "")
                    {
                        string vWebUrl = ocComm.GetURL() + "Vendor";
                        // With a base B from GetURL, vendor 12 and image v.jpg the result is
                        // BVendor//12//v.jpg.
                        imgPath = vWebUrl + "//" + vnId + "//" + imgNam;
                    }

                    XmlElement ImagePath = xmldoc.CreateElement("ImageURL");
                    ImagePath.InnerText = Convert.ToString(imgPath);
                    VendorDetails.AppendChild(ImagePath);

                    // dt1 and dt2 are fetched once before the loop and filtered again for every
                    // vendor row.
                    DataRow[] vdt = dt1.Select("VendorId='" + vnId + "'");
                    XmlElement LikeFlags = xmldoc.CreateElement("LikeFlag");
                    VendorDetails.AppendChild(LikeFlags);
                    if (vdt.Length > 0)
                    {
                        LikeFlags.InnerText = Convert.ToString(1);
                    }
                    else
                    {
                        LikeFlags.InnerText = Convert.ToString(0);
                    }

                    DataRow[] vdt1 = dt2.Select("VendorId='" + vnId + "'");
                    XmlElement BookFlag = xmldoc.CreateElement("BookFlag");
                    VendorDetails.AppendChild(BookFlag);
                    if (vdt1.Length > 0)
                    {
                        BookFlag.InnerText = Convert.ToString(1);
                    }
                    else
                    {
                        BookFlag.InnerText = Convert.ToString(0);
                    }
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorSearch :" + ex.Message;
                return false;
            }
        }



        /// <summary>
        /// Writes one vendor's detail fields directly under a Vendor root, preceded by a Flag
        /// element that echoes cflag. The like and booked tables are fetched for the given
        /// category, event and user, and LikeFlag and BookFlag test the requested vendor id against
        /// them.
        /// </summary>
        public Boolean GetVendorDetailsById(int vVendorId, int vCategoryId, int vEventId, int vUserId, string filepath, int cflag)
        {
            try
            {
                ClearErrors();

                // The like and booked tables cover the whole category and are loaded before the
                // requested vendor's own details.
                DataTable dt = ocVendor.GetEventUserVendorDetails(vCategoryId, vEventId, vUserId,"");
                if (dt == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                DataTable dt1 = ocVendor.GetEventUserBookVendor(vCategoryId, vEventId, vUserId);
                if (dt1 == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }


                DataTable dt2 = ocVendor.GetVendorDetailsById(vVendorId);
                if (dt2 == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }
                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Vendor");
                xmldoc.AppendChild(root);

                // cflag is not interpreted here; it is only copied into Flag so the reader of the
                // file receives it back.
                XmlElement Cflags = xmldoc.CreateElement("Flag");
                Cflags.InnerText = Convert.ToString(cflag);
                root.AppendChild(Cflags);

                // Fields go straight under the root with no per-row wrapper, so two detail rows
                // would produce two runs of the same elements one after another, and zero rows
                // leaves only Flag.
                foreach (DataRow dr in dt2.Rows)
                {
                    XmlElement VendorId = xmldoc.CreateElement("VendorId");
                    VendorId.InnerText = Convert.ToString(dr["VendorId"]);
                    root.AppendChild(VendorId);

                    XmlElement VendorName = xmldoc.CreateElement("VendorName");
                    VendorName.InnerText = Convert.ToString(dr["VendorName"]);
                    root.AppendChild(VendorName);

                    XmlElement CategoryId = xmldoc.CreateElement("CategoryId");
                    CategoryId.InnerText = Convert.ToString(dr["CategoryId"]);
                    root.AppendChild(CategoryId);

                    XmlElement CategoryName = xmldoc.CreateElement("CategoryName");
                    CategoryName.InnerText = Convert.ToString(dr["CategoryName"]);
                    root.AppendChild(CategoryName);

                    XmlElement WedSite = xmldoc.CreateElement("WedSite");
                    WedSite.InnerText = Convert.ToString(dr["WedSite"]);
                    root.AppendChild(WedSite);

                    XmlElement EmailAddress = xmldoc.CreateElement("EmailAddress");
                    EmailAddress.InnerText = Convert.ToString(dr["EmailAddress"]);
                    root.AppendChild(EmailAddress);

                    XmlElement Telephone = xmldoc.CreateElement("Telephone");
                    Telephone.InnerText = Convert.ToString(dr["Telephone"]);
                    root.AppendChild(Telephone);

                    XmlElement CountryCode = xmldoc.CreateElement("CountryCode");
                    CountryCode.InnerText = Convert.ToString(dr["CountryCode"]);
                    root.AppendChild(CountryCode);

                    XmlElement BuildingName = xmldoc.CreateElement("BuildingName");
                    BuildingName.InnerText = Convert.ToString(dr["BuildingName"]);
                    root.AppendChild(BuildingName);

                    XmlElement BuildingRoad = xmldoc.CreateElement("BuildingRoad");
                    BuildingRoad.InnerText = Convert.ToString(dr["BuildingRoad"]);
                    root.AppendChild(BuildingRoad);

                    XmlElement Locality = xmldoc.CreateElement("Locality");
                    Locality.InnerText = Convert.ToString(dr["Locality"]);
                    root.AppendChild(Locality);

                    XmlElement Country = xmldoc.CreateElement("Country");
                    Country.InnerText = Convert.ToString(dr["Country"]);
                    root.AppendChild(Country);

                    XmlElement PostTown = xmldoc.CreateElement("PostTown");
                    PostTown.InnerText = Convert.ToString(dr["PostTown"]);
                    root.AppendChild(PostTown);

                    XmlElement PostCode = xmldoc.CreateElement("PostCode");
                    PostCode.InnerText = Convert.ToString(dr["PostCode"]);
                    root.AppendChild(PostCode);

                    XmlElement Longitude = xmldoc.CreateElement("Logitude");
                    Longitude.InnerText = Convert.ToString(dr["Logitude"]);
                    root.AppendChild(Longitude);

                    XmlElement Latitude = xmldoc.CreateElement("Latitude");
                    Latitude.InnerText = Convert.ToString(dr["Latitude"]);
                    root.AppendChild(Latitude);


                    XmlElement Capacity = xmldoc.CreateElement("Capacity");
                    Capacity.InnerText = Convert.ToString(dr["Capacity"]);
                    root.AppendChild(Capacity);

                    XmlElement VendorImage = xmldoc.CreateElement("VendorImage");
                    VendorImage.InnerText = Convert.ToString(dr["VendorImage"]);
                    root.AppendChild(VendorImage);
                    
                    string imgNam = Convert.ToString(dr["VendorImage"]);
                    string imgPath = string.Empty;
                    if (imgNam != "")
                    {
                        string vWebUrl = ocComm.GetURL() + "Vendor";
                        // The URL and both flag lookups use the vVendorId argument, not the
                        // VendorId column of the row.
                        imgPath = vWebUrl + "//" + vVendorId + "//" + imgNam;
                    }

                    XmlElement ImagePath = xmldoc.CreateElement("ImageURL");
                    ImagePath.InnerText = Convert.ToString(imgPath);
                    root.AppendChild(ImagePath);

                    DataRow[] vdt = dt.Select("VendorId='" + vVendorId + "'");
                    XmlElement LikeFlags = xmldoc.CreateElement("LikeFlag");
                    root.AppendChild(LikeFlags);
                    if (vdt.Length > 0)
                    {
                        LikeFlags.InnerText = Convert.ToString(1);
                    }
                    else
                    {
                        LikeFlags.InnerText = Convert.ToString(0);
                    }

                    DataRow[] vdt1 = dt1.Select("VendorId='" + vVendorId + "'");
                    XmlElement BookFlag = xmldoc.CreateElement("BookFlag");
                    root.AppendChild(BookFlag);
                    if (vdt1.Length > 0)
                    {
                        BookFlag.InnerText = Convert.ToString(1);
                    }
                    else
                    {
                        BookFlag.InnerText = Convert.ToString(0);
                    }
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorDetailsById :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Writes a vendor's profile fields from GetVendorDetails flat under a Vendors root:
        /// company, first and last name, category, web site, mobile, address, coordinates, email,
        /// distance settings and area coordinates. No image URL or flags are added, and a null
        /// table throws regardless of ErrorFlag.
        /// </summary>
        public Boolean GetVendorDetailsXML(int vVendorId, string filepath)
        {
            try
            {
                ClearErrors();
                DataTable dt = ocVendor.GetVendorDetails(vVendorId);
                if (dt == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Vendors");
                xmldoc.AppendChild(root);

                // As in GetVendorDetailsById, elements go straight under the root without a
                // wrapper per row, so several rows would repeat the field sequence.
                foreach (DataRow dr in dt.Rows)
                {
                    XmlElement ComanyName = xmldoc.CreateElement("ComanyName");
                    ComanyName.InnerText = Convert.ToString(dr["ComanyName"]);
                    root.AppendChild(ComanyName);

                    XmlElement FirstName = xmldoc.CreateElement("FirstName");
                    FirstName.InnerText = Convert.ToString(dr["FirstName"]);
                    root.AppendChild(FirstName);

                    XmlElement LastName = xmldoc.CreateElement("LastName");
                    LastName.InnerText = Convert.ToString(dr["LastName"]);
                    root.AppendChild(LastName);

                    XmlElement CategoryId = xmldoc.CreateElement("CategoryId");
                    CategoryId.InnerText = Convert.ToString(dr["CategoryId"]);
                    root.AppendChild(CategoryId);

                    XmlElement CategoryName = xmldoc.CreateElement("CategoryName");
                    CategoryName.InnerText = Convert.ToString(dr["CategoryName"]);
                    root.AppendChild(CategoryName);

                    // This method reads the columns WebSite and MobileNo, while the vendor lists
                    // read WedSite and Telephone; each element name follows its source column as
                    // written.
                    XmlElement WebSite = xmldoc.CreateElement("WebSite");
                    WebSite.InnerText = Convert.ToString(dr["WebSite"]);
                    root.AppendChild(WebSite);

                    XmlElement MobileNo = xmldoc.CreateElement("MobileNo");
                    MobileNo.InnerText = Convert.ToString(dr["MobileNo"]);
                    root.AppendChild(MobileNo);

                    XmlElement CountryCode = xmldoc.CreateElement("CountryCode");
                    CountryCode.InnerText = Convert.ToString(dr["CountryCode"]);
                    root.AppendChild(CountryCode);

                    XmlElement BuildingName = xmldoc.CreateElement("BuildingName");
                    BuildingName.InnerText = Convert.ToString(dr["BuildingName"]);
                    root.AppendChild(BuildingName);

                    XmlElement BuildingRoad = xmldoc.CreateElement("BuildingRoad");
                    BuildingRoad.InnerText = Convert.ToString(dr["BuildingRoad"]);
                    root.AppendChild(BuildingRoad);

                    XmlElement Locality = xmldoc.CreateElement("Locality");
                    Locality.InnerText = Convert.ToString(dr["Locality"]);
                    root.AppendChild(Locality);

                    XmlElement Country = xmldoc.CreateElement("Country");
                    Country.InnerText = Convert.ToString(dr["Country"]);
                    root.AppendChild(Country);

                    XmlElement PostTown = xmldoc.CreateElement("PostTown");
                    PostTown.InnerText = Convert.ToString(dr["PostTown"]);
                    root.AppendChild(PostTown);

                    XmlElement PostCode = xmldoc.CreateElement("PostCode");
                    PostCode.InnerText = Convert.ToString(dr["PostCode"]);
                    root.AppendChild(PostCode);

                    XmlElement Longitude = xmldoc.CreateElement("Logitude");
                    Longitude.InnerText = Convert.ToString(dr["Logitude"]);
                    root.AppendChild(Longitude);

                    XmlElement Latitude = xmldoc.CreateElement("Latitude");
                    Latitude.InnerText = Convert.ToString(dr["Latitude"]);
                    root.AppendChild(Latitude);


                    XmlElement Email = xmldoc.CreateElement("Email");
                    Email.InnerText = Convert.ToString(dr["Email"]);
                    root.AppendChild(Email);

                    // Distance, DistanceType, AreaLogitude and AreaLatitude are copied through
                    // Convert.ToString without parsing, so their format is whatever the column
                    // values produce as text, with DBNull giving an empty element.
                    XmlElement Distance = xmldoc.CreateElement("Distance");
                    Distance.InnerText = Convert.ToString(dr["Distance"]);
                    root.AppendChild(Distance);

                    XmlElement DistanceType = xmldoc.CreateElement("DistanceType");
                    DistanceType.InnerText = Convert.ToString(dr["DistanceType"]);
                    root.AppendChild(DistanceType);

                    XmlElement AreaLogitude = xmldoc.CreateElement("AreaLogitude");
                    AreaLogitude.InnerText = Convert.ToString(dr["AreaLogitude"]);
                    root.AppendChild(AreaLogitude);

                    XmlElement AreaLatitude = xmldoc.CreateElement("AreaLatitude");
                    AreaLatitude.InnerText = Convert.ToString(dr["AreaLatitude"]);
                    root.AppendChild(AreaLatitude);
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorDetails :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Writes every vendor in the GetEventUserVendorDetails table for a category, event and
        /// user, each with contact and address fields, an image URL and a BookFlag; no LikeFlag is
        /// produced here. GetEventUserBookVendor is called again for every vendor row, with the
        /// same arguments each time.
        /// </summary>
        public Boolean GetEventUserVendorDetails(int vCategoryId, int vEventId, int vUserId, string filepath)
        {
            try
            {
                ClearErrors();

                DataTable dt = ocVendor.GetEventUserVendorDetails(vCategoryId, vEventId, vUserId,"");
                if (dt == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Vendors");
                xmldoc.AppendChild(root);

                foreach (DataRow dr in dt.Rows)
                {
                    // Parsed once per row and reused for the image URL and the booked-vendor
                    // filter.
                    int VendorIdnew = Convert.ToInt32(dr["VendorId"]);

                    XmlElement VendorDetails = xmldoc.CreateElement("Vendor");
                    root.AppendChild(VendorDetails);

                    XmlElement VendorId = xmldoc.CreateElement("VendorId");
                    VendorId.InnerText = Convert.ToString(dr["VendorId"]);
                    VendorDetails.AppendChild(VendorId);

                    XmlElement VendorName = xmldoc.CreateElement("VendorName");
                    VendorName.InnerText = Convert.ToString(dr["VendorName"]);
                    VendorDetails.AppendChild(VendorName);

                    XmlElement CategoryId = xmldoc.CreateElement("CategoryId");
                    CategoryId.InnerText = Convert.ToString(dr["CategoryId"]);
                    VendorDetails.AppendChild(CategoryId);

                    XmlElement CategoryName = xmldoc.CreateElement("CategoryName");
                    CategoryName.InnerText = Convert.ToString(dr["CategoryName"]);
                    VendorDetails.AppendChild(CategoryName);

                    XmlElement WedSite = xmldoc.CreateElement("WedSite");
                    WedSite.InnerText = Convert.ToString(dr["WedSite"]);
                    VendorDetails.AppendChild(WedSite);

                    XmlElement EmailAddress = xmldoc.CreateElement("EmailAddress");
                    EmailAddress.InnerText = Convert.ToString(dr["EmailAddress"]);
                    VendorDetails.AppendChild(EmailAddress);

                    XmlElement Telephone = xmldoc.CreateElement("Telephone");
                    Telephone.InnerText = Convert.ToString(dr["Telephone"]);
                    VendorDetails.AppendChild(Telephone);

                    XmlElement CountryCode = xmldoc.CreateElement("CountryCode");
                    CountryCode.InnerText = Convert.ToString(dr["CountryCode"]);
                    VendorDetails.AppendChild(CountryCode);

                    XmlElement BuildingName = xmldoc.CreateElement("BuildingName");
                    BuildingName.InnerText = Convert.ToString(dr["BuildingName"]);
                    VendorDetails.AppendChild(BuildingName);

                    XmlElement BuildingRoad = xmldoc.CreateElement("BuildingRoad");
                    BuildingRoad.InnerText = Convert.ToString(dr["BuildingRoad"]);
                    VendorDetails.AppendChild(BuildingRoad);

                    XmlElement Locality = xmldoc.CreateElement("Locality");
                    Locality.InnerText = Convert.ToString(dr["Locality"]);
                    VendorDetails.AppendChild(Locality);

                    XmlElement Country = xmldoc.CreateElement("Country");
                    Country.InnerText = Convert.ToString(dr["Country"]);
                    VendorDetails.AppendChild(Country);

                    XmlElement PostTown = xmldoc.CreateElement("PostTown");
                    PostTown.InnerText = Convert.ToString(dr["PostTown"]);
                    VendorDetails.AppendChild(PostTown);

                    XmlElement PostCode = xmldoc.CreateElement("PostCode");
                    PostCode.InnerText = Convert.ToString(dr["PostCode"]);
                    VendorDetails.AppendChild(PostCode);

                    XmlElement Longitude = xmldoc.CreateElement("Logitude");
                    Longitude.InnerText = Convert.ToString(dr["Logitude"]);
                    VendorDetails.AppendChild(Longitude);

                    XmlElement Latitude = xmldoc.CreateElement("Latitude");
                    Latitude.InnerText = Convert.ToString(dr["Latitude"]);
                    VendorDetails.AppendChild(Latitude);

                    XmlElement Capacity = xmldoc.CreateElement("Capacity");
                    Capacity.InnerText = Convert.ToString(dr["Capacity"]);
                    VendorDetails.AppendChild(Capacity);

                    XmlElement VendorImage = xmldoc.CreateElement("VendorImage");
                    VendorImage.InnerText = Convert.ToString(dr["VendorImage"]);
                    VendorDetails.AppendChild(VendorImage);

                    string imgNam = Convert.ToString(dr["VendorImage"]);
                    string imgPath = string.Empty;
                    if (imgNam != "")
                    {
                        string vWebUrl = ocComm.GetURL() + "Vendor";
                        imgPath = vWebUrl + "//" + VendorIdnew + "//" + imgNam;
                    }

                    XmlElement ImagePath = xmldoc.CreateElement("ImageURL");
                    ImagePath.InnerText = Convert.ToString(imgPath);
                    VendorDetails.AppendChild(ImagePath);


                    // A null booked table on any row throws and discards the whole document, even
                    // after earlier rows were built.
                    DataTable dt1 = ocVendor.GetEventUserBookVendor(vCategoryId,vEventId,vUserId);
                    if (dt1 == null)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }

                    DataRow[] vdt = dt1.Select("VendorId='" + VendorIdnew + "'");
                    XmlElement BookFlag = xmldoc.CreateElement("BookFlag");
                    VendorDetails.AppendChild(BookFlag);

                    if (vdt.Length > 0)
                    {
                        BookFlag.InnerText = Convert.ToString(1);
                    }
                    else
                    {
                        BookFlag.InnerText = Convert.ToString(0);
                    }
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetEventUserVendorDetails :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Writes a user summary for an event: user id, name, mobile number and email, the number
        /// of rows from GetEventGuestTotal as UserTotal, and the event date from GetTopEventDate.
        /// The user and guest lookups throw on null without an ErrorFlag check, while the date
        /// lookup treats 1900-01-01 as having no date.
        /// </summary>
        public Boolean GetUserEventDetails(int vUserId,int vEventId,string filepath)
        {
            try
            {
                ClearErrors();
                DataTable dt = ocVendor.GetUserDetailsNew(vUserId);
                if (dt == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }
                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Userdetail");
                xmldoc.AppendChild(root);

                string userNam= string.Empty;
                string userMob = string.Empty;
                string userEmail = string.Empty;

                // The last user row wins; with no rows the three elements are written empty while
                // UserId still echoes vUserId.
                foreach (DataRow dr in dt.Rows)
                {
                    userNam =Convert.ToString(dr["UserName"]);
                    userMob = Convert.ToString(dr["MobileNumber"]);
                    userEmail = Convert.ToString(dr["Email"]);
                }

                XmlElement UId = xmldoc.CreateElement("UserId");
                UId.InnerText = Convert.ToString(vUserId);
                root.AppendChild(UId);

                XmlElement UserName = xmldoc.CreateElement("UserName");
                UserName.InnerText = Convert.ToString(userNam);
                root.AppendChild(UserName);

                XmlElement MobileNo = xmldoc.CreateElement("MobileNumber");
                MobileNo.InnerText = Convert.ToString(userMob);
                root.AppendChild(MobileNo);

                XmlElement Email = xmldoc.CreateElement("Email");
                Email.InnerText = Convert.ToString(userEmail);
                root.AppendChild(Email);


                DataTable dtUsr = ocVendor.GetEventGuestTotal(vEventId);
                if (dtUsr == null)
                {
                    throw new Exception(ocVendor.ErrorLog);
                }

                // UserTotal is a row count, so three guest rows give 3 regardless of any values in
                // those rows.
                int usrTot = dtUsr.Rows.Count;

                XmlElement UTotal = xmldoc.CreateElement("UserTotal");
                UTotal.InnerText = Convert.ToString(usrTot);
                root.AppendChild(UTotal);


                DateTime TopEventDate = ocVendor.GetTopEventDate(vEventId);
                // The date 1900-01-01 is taken to mean no date; it is rethrown as an error only
                // when VendorData's ErrorFlag is also set.
                if (TopEventDate.ToString("yyyy-MM-dd") == Convert.ToString("1900-01-01"))
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }

                XmlElement EventDate = xmldoc.CreateElement("EventDate");
                // EventDate is always appended; for 1900-01-01 it stays empty, otherwise it gets
                // the date in day/month/year order with the culture's date separator in place of
                // "/".
                root.AppendChild(EventDate);

                if (TopEventDate.ToString("yyyy-MM-dd") == Convert.ToString("1900-01-01"))
                {
                }
                else
                {
                    EventDate.InnerText = TopEventDate.ToString("dd/MM/yyyy");
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetUserEventDetails :" + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Moves an uploaded image from the session's temp folder into the vendor's image folder
        /// and records it through VendorData.StoreVendorImage. The three paths are checked with
        /// IsInsideFolder before any copy, so a session id or image name that resolves outside its
        /// folder raises an error. An empty image name does nothing and returns true.
        /// </summary>
        public Boolean StoreVenderImage(String ImgName, String sessionId, int VenderId, int ImageType)
        {
            try
            {
                ClearErrors();
                if (ImgName != string.Empty)
                {
                    string ocPath = string.Empty;
                    string vtempPath = string.Empty;

                    // The Vendor and Temp roots come from ocComm.GetFilePath; the session folder
                    // is the temp root plus the session id, and the image is expected there under
                    // the same name it gets in the vendor folder.
                    ocPath = ocComm.GetFilePath("Vendor");
                    string vTempRoot = ocComm.GetFilePath("Temp");
                    vtempPath = vTempRoot;
                    vtempPath = vtempPath + "/" + sessionId;


                    string Path = ocPath + "/" + VenderId;
                    // The vendor folder is created here, before the path checks below; VenderId is
                    // an integer, so this part of the path is always a plain number segment.
                    if (!System.IO.Directory.Exists(Path))
                    {
                        System.IO.Directory.CreateDirectory(Path);
                    }
                    string ImgPath = Path + "/" + ImgName;
                    string vImagePath = vtempPath + "/" + ImgName;

                    // Three checks, each requiring the second path to resolve below the first:
                    // session folder under the temp root, image under the session folder,
                    // destination under the vendor folder. Example: image name ../x.jpg resolves
                    // to a file in the temp root itself, fails the second check, and the method
                    // returns false with "Invalid image name or session id" in ErrorLog.
                    if (!IsInsideFolder(vTempRoot, vtempPath) || !IsInsideFolder(vtempPath, vImagePath) || !IsInsideFolder(Path, ImgPath))
                    {
                        throw new Exception("Invalid image name or session id");
                    }

                    // An image already present under that name in the vendor folder is left as is
                    // and the record is still stored; a missing temp file makes File.Copy throw,
                    // which ends in the catch.
                    if (!System.IO.File.Exists(ImgPath))
                    {
                        System.IO.File.Copy(vImagePath, ImgPath, true);
                    }

                    // A false result without VendorData's ErrorFlag is accepted, so the method
                    // still returns true.
                    Boolean ret = ocVendor.StoreVendorImage(VenderId, ImgName, ImageType);
                    if (ret == false)
                    {
                        if (ocVendor.ErrorFlag == true)
                        {
                            throw new Exception(ocVendor.ErrorLog);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "StoreVenderImage :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Writes a vendor's images as a flat sequence under a Vendors root: for each row, ImageId,
        /// VendorId, ImgName, ImageURL, ImgTypeId and ImgTypeName follow one another with no
        /// per-image wrapper, so readers must group them six at a time in that order.
        /// </summary>
        public Boolean GetVendorImage(string filepath, int VenderId)
        {
            try
            {
                ClearErrors();
                
                DataTable dtImg = ocVendor.GetVendorImg(VenderId);
                if (dtImg == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }
                XmlDocument xmldoc = new XmlDocument();

                XmlDeclaration xmldecl;
                xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement root = xmldoc.CreateElement("Vendors");
                xmldoc.AppendChild(root);

                foreach (DataRow dr in dtImg.Rows)
                {
                    int ImageId = Convert.ToInt32(dr["ImgId"]);
                    XmlElement xmlImageId1 = xmldoc.CreateElement("ImageId");
                    xmlImageId1.InnerText = Convert.ToString(ImageId);
                    root.AppendChild(xmlImageId1);

                    string vId = Convert.ToString(dr["VendorId"]);
                    XmlElement xmlvId = xmldoc.CreateElement("VendorId");
                    xmlvId.InnerText = Convert.ToString(vId);
                    root.AppendChild(xmlvId);

                    string ImgNam = Convert.ToString(dr["ImgName"]);
                    string ImgPath = string.Empty;
                    if (ImgNam != "")
                    {
                        string vWebUrl = ocComm.GetURL() + "Vendor";
                        // The URL uses the row's VendorId column text rather than the VenderId
                        // argument.
                        ImgPath = vWebUrl + "//" + vId + "//" + ImgNam;
                    }

                    XmlElement xmlImageName = xmldoc.CreateElement("ImgName");
                    xmlImageName.InnerText = Convert.ToString(dr["ImgName"]);
                    root.AppendChild(xmlImageName);

                    XmlElement xmlImagePath = xmldoc.CreateElement("ImageURL");
                    xmlImagePath.InnerText = Convert.ToString(ImgPath);
                    root.AppendChild(xmlImagePath);

                    int ImgTypeId = Convert.ToInt32(dr["ImgTypeId"]);
                    XmlElement xmlImgTypeId = xmldoc.CreateElement("ImgTypeId");
                    xmlImgTypeId.InnerText = Convert.ToString(ImgTypeId);
                    root.AppendChild(xmlImgTypeId);

                    string ImgTypeName = dr["ImgTypeName"].ToString();
                    XmlElement xmlImgTypeName = xmldoc.CreateElement("ImgTypeName");
                    xmlImgTypeName.InnerText = Convert.ToString(dr["ImgTypeName"]);
                    root.AppendChild(xmlImgTypeName);
                }

                xmldoc.Save(filepath);
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorImage :" + ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Applies a batch of image changes given as JSON of the form {"Image_array": [ {...}, ...
        /// ]}, where each entry's Image_status picks the action: 1 copies and stores a new image
        /// through StoreVenderImage, 2 updates a record, 3 deletes one, and any other value does
        /// nothing. It does not call ClearErrors itself; entries run in order and the first failure
        /// stops the batch with false.
        /// </summary>
        public Boolean ProcessVendorImage(string SessionId, string Json, int VendorId)
        {
            try
            {
                JsonObject MainJObject = JsonConvert.Import<JsonObject>(Json);
                JsonArray MainJArray = JsonConvert.Import<JsonArray>(MainJObject["Image_array"].ToString());

                // These four values live outside the loop, so a key missing from an entry keeps
                // the previous entry's value. Example: entry one {Image_name:a.jpg,
                // Image_status:1, Image_type:2} then entry two {Image_id:40, Image_status:3}
                // deletes image 40, but entry two without Image_status would repeat status 1 and
                // store a.jpg again.
                string ImageName = string.Empty;
                int ImageStatus = 0;
                int ImageType = -1;
                int ImageId = 0;

                // The foreach casts each array element to JsonObject; an element that is not an
                // object throws and is caught below.
                foreach (JsonObject SubJObject in MainJArray)
                {
                    if (SubJObject.Contains("Image_name"))
		            {
                        ImageName = SubJObject["Image_name"].ToString();
		            }
                    if (SubJObject.Contains("Image_status"))
		            {
                        ImageStatus =   Convert.ToInt32(SubJObject["Image_status"].ToString());
		            }
                    if (SubJObject.Contains("Image_type"))
		            {
                        ImageType = Convert.ToInt32(SubJObject["Image_type"].ToString());
		            }
                    if (SubJObject.Contains("Image_id"))
		            {
                        ImageId = Convert.ToInt32(SubJObject["Image_id"].ToString());
		            }
                    switch (ImageStatus)
                    {
                        case (1):
                            //StoreVenderImage
                            Boolean ret = StoreVenderImage(ImageName, SessionId, VendorId, ImageType);
                            if (ret == false)
                            {
                                if (ErrorFlag == true)
                                {
                                    throw new Exception(ErrorLog);
                                }
                            }
                            break;

                        case (2):
                            //UpdateVendorImage
                            Boolean ret1 = ocVendor.UpdateVendorImage(VendorId, ImageId, ImageName, ImageType);
                            if (ret1 == false)
                            {
                                if (ocVendor.ErrorFlag == true)
                                {
                                    throw new Exception(ocVendor.ErrorLog);
                                }
                            }
                            break;
                        case (3):
                            //DeleteVendorImage
                            Boolean ret2 = ocVendor.DeleteVendorImage(VendorId, ImageId);
                            if (ret2 == false)
                            {
                                if (ocVendor.ErrorFlag == true)
                                {
                                    throw new Exception(ocVendor.ErrorLog);
                                }
                            }
                            break;
                    }
                }



                // Reached only when every entry was handled; entries before a failing one have
                // already been applied by then.
                return true;
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "ProcessVendorImage" + ex.Message;
                return false;
            }

        }


        /// <summary>
        /// Returns true when vFile resolves to a location strictly below vBase, comparing full
        /// paths. Both arguments go through Path.GetFullPath, which resolves . and .. segments, so
        /// traversal in either input is settled before comparing.
        /// </summary>
        private static bool IsInsideFolder(string vBase, string vFile)
        {
            // Trailing separators are trimmed and one is appended so the base ends in exactly one
            // separator; that makes /data/Temp reject /data/Temp2/x.jpg, which shares the text
            // prefix, and also rejects a vFile equal to the base itself. An empty base means the
            // current directory.
            string vRoot = System.IO.Path.GetFullPath(string.IsNullOrEmpty(vBase) ? "." : vBase)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar)
                + System.IO.Path.DirectorySeparatorChar;
            string vFull = System.IO.Path.GetFullPath(vFile);
            // The comparison ignores case, so on a case-sensitive file system a path differing
            // from the base only in letter case still counts as inside.
            return vFull.StartsWith(vRoot, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serialises any object to JSON text with Jayrock's JsonConvert.ExportToString;
        /// GetVendorImageJson is its only caller.
        /// </summary>
        private string giveJson(object convertme)
        {
            string jsonstring = JsonConvert.ExportToString(convertme);
            return jsonstring;

        }

        /// <summary>
        /// Returns the image data of GetVendorImage as a JSON string shaped {"VendorsImages": [
        /// {ImageId, VendorId, ImgName, ImageURL, ImgTypeId, ImgTypeName}, ... ]}, every value a
        /// string, instead of writing a file. On failure it returns null and fills ErrorLog.
        /// </summary>
        public string GetVendorImageJson(int VenderId)
        {
            try
            {
                ClearErrors();

                DataTable dtImg = ocVendor.GetVendorImg(VenderId);
                if (dtImg == null)
                {
                    if (ocVendor.ErrorFlag == true)
                    {
                        throw new Exception(ocVendor.ErrorLog);
                    }
                }

                // One dictionary per image row keeps each image's fields together, unlike the flat
                // XML of GetVendorImage.
                List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
                Dictionary<string, string> ld;
                foreach (DataRow dr in dtImg.Rows)
                {
                    ld = new Dictionary<string, string>();

                    int ImageId = Convert.ToInt32(dr["ImgId"]);
                    // Ids are parsed to int and back to string, so every JSON value is a string,
                    // and a DBNull id throws and the method returns null.
                    ld.Add("ImageId",Convert.ToString( ImageId));

                    string vId = Convert.ToString(dr["VendorId"]);
                    ld.Add("VendorId", Convert.ToString(vId));

                    string ImgNam = Convert.ToString(dr["ImgName"]);
                    string ImgPath = string.Empty;
                    if (ImgNam != "")
                    {
                        string vWebUrl = ocComm.GetURL() + "Vendor";
                        ImgPath = vWebUrl + "//" + vId + "//" + ImgNam;
                    }
                    ld.Add("ImgName", Convert.ToString(ImgNam));
                    ld.Add("ImageURL", Convert.ToString(ImgPath));

                    int ImgTypeId = Convert.ToInt32(dr["ImgTypeId"]);
                    ld.Add("ImgTypeId",Convert.ToString(ImgTypeId));

                    string ImgTypeName = dr["ImgTypeName"].ToString();
                    ld.Add("ImgTypeName", Convert.ToString(ImgTypeName));
                    list.Add(ld);
                }
                // Wrapping the list in a one-key dictionary makes the top level a JSON object; an
                // empty image table gives an empty VendorsImages array.
                Dictionary<string, Object> retVal = new Dictionary<string, Object>();
                retVal.Add("VendorsImages", list);
                return giveJson(retVal);
            }
            catch (Exception ex)
            {
                cErrorFlag = true;
                cErrorLog = "GetVendorImageJson :" + ex.Message;
                // Callers must check for null before using the result, then read ErrorLog for the
                // reason.
                return null;
            }
        }
    }
}
