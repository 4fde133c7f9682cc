/*
 * Checks the category questionnaire a vendor fills in. GetQuesAnsByCatId and its OLD variant build
 * the question tree with the vendor's answers marked, and SaveVendorQuesAns stores, replaces and
 * deletes answers from a JSON array. The save tests read the tree back to see what was stored.
 */
using System.Xml;
using Vendor;

public class QuestionnaireTests
{
    // Category 10: 100 single choice (with 104 always shown under it), 101 multiple choice whose answer 1012
    // (value 1) opens 103, and 102 a range question.
    const string Questions = @"
        DELETE FROM QuestionMaster; DELETE FROM AnswerBank; DELETE FROM VendorAnswer; DELETE FROM VendorAnswerRange;
        INSERT INTO QuestionMaster (Id, Category_Id, Question, Question_Flag, ParentId, Open_Value)
        VALUES (100, 10, 'Style', 1, 0, 0), (101, 10, 'Services', 2, 0, 0), (102, 10, 'Guests', 3, 0, 0),
               (103, 10, 'Music', 2, 101, 1), (104, 10, 'Colour', 1, 100, 0), (105, 11, 'Other', 1, 0, 0);
        INSERT INTO AnswerBank (Id, Question_Id, Answer, Ans_Value)
        VALUES (1001, 100, 'Modern', 0), (1002, 100, 'Classic', 0), (1011, 101, 'Catering', 0), (1012, 101, 'Music', 1),
               (1031, 103, 'Live', 0), (1032, 103, 'DJ', 0), (1041, 104, 'White', 0);";

    /// <summary>
    /// Reads category 10's tree as seen by vendor 7, the vendor that every save test writes for.
    /// </summary>
    static XmlDocument Read(VendorXML vendor)
    {
        return Db.Xml(path => vendor.GetQuesAnsByCatId(10, path, 7));
    }

    /// <summary>
    /// Returns the checked flags of a top-level question's answers in answer order, with 1 marking
    /// a chosen answer.
    /// </summary>
    static string[] Checked(XmlDocument doc, int questionId)
    {
        return Db.Texts(doc, $"/Questions/Question[QId={questionId}]/Ans/Answ/checked");
    }

    /// <summary>
    /// Joins each element's texts with commas, so a missing element shows as an empty string and a
    /// duplicate would show up. The default path is range question 102.
    /// </summary>
    static string[] Range(XmlDocument doc, string question = "/Questions/Question[QId=102]")
    {
        return new[] { "checked", "FromRange", "ToRange" }.Select(name => string.Join(",", Db.Texts(doc, question + "/" + name))).ToArray();
    }

    [Fact]
    public void SaveVendorQuesAnsRefusesTextThatIsNotAJsonArray()
    {
        VendorXML vendor = new VendorXML();

        // A JSON object is not an array and is refused just like plain text. ErrorLog then starts
        // with the method name.
        Assert.False(vendor.SaveVendorQuesAns("{\"QID\": 1}", 1));
        Assert.StartsWith("SaveVendorQuesAns", vendor.ErrorLog);
        Assert.False(vendor.SaveVendorQuesAns("not json", 1));
        Assert.StartsWith("SaveVendorQuesAns", vendor.ErrorLog);
    }

    [Fact]
    public void SaveVendorQuesAnsStoresNothingForItemsWithoutQuestionAndAnswer()
    {
        VendorXML vendor = new VendorXML();

        // Items that lack QID and AID are skipped, and the call still succeeds.
        Assert.True(vendor.SaveVendorQuesAns("[{\"QuestionFlag\": 1, \"Status\": 1}, {}]", 1));
    }

    [Fact]
    public void GetQuesAnsByCatIdShowsTheCategorysQuestionsAndTheVendorsAnswers()
    {
        Db.Run(Questions);
        VendorXML vendor = new VendorXML();

        Assert.True(vendor.SaveVendorQuesAns("[{\"QID\": 100, \"AID\": 1001, \"QuestionFlag\": 1, \"Status\": 1}]", 7));
        var doc = Read(vendor);

        // Only the top-level questions of category 10 appear: 103 and 104 have parents, and 105
        // belongs to category 11.
        Assert.Equal(new[] { "100", "101", "102" }, Db.Texts(doc, "/Questions/Question/QId"));
        Assert.Equal(new[] { "Modern", "Classic" }, Db.Texts(doc, "/Questions/Question[QId=100]/Ans/Answ/Answer"));
        Assert.Equal(new[] { "1", "0" }, Checked(doc, 100));
        // Sub-question 104 has Open_Value 0, so it hangs under its parent question's Parents
        // rather than under an answer.
        Assert.Equal(new[] { "104" }, Db.Texts(doc, "/Questions/Question[QId=100]/Parents/Parent/QId"));
        Assert.Equal(new[] { "White" }, Db.Texts(doc, "/Questions/Question[QId=100]/Parents/Parent/Ans/Answ/Answer"));
    }

    [Fact]
    public void SaveVendorQuesAnsStoresReplacesAndDeletesAnswersAndRanges()
    {
        Db.Run(Questions);
        VendorXML vendor = new VendorXML();

        // AID may arrive as a number or as a string. Both Status 1 items for multiple-choice
        // question 101 stay checked, and range question 102 takes From_Range and To_Range.
        Assert.True(vendor.SaveVendorQuesAns(@"[
            {""QID"": 100, ""AID"": 1001, ""QuestionFlag"": 1, ""Status"": 1},
            {""QID"": 101, ""AID"": 1011, ""QuestionFlag"": 2, ""Status"": 1},
            {""QID"": 101, ""AID"": ""1012"", ""QuestionFlag"": 2, ""Status"": 1},
            {""QID"": 102, ""QuestionFlag"": 3, ""Status"": 1, ""From_Range"": 50, ""To_Range"": 150}]", 7));
        var stored = Read(vendor);
        // Status 1 on single-choice question 100 replaces answer 1001 with 1002. Status 3 removes
        // 1011 while 1012 stays, and the range is overwritten.
        Assert.True(vendor.SaveVendorQuesAns(@"[
            {""QID"": 100, ""AID"": 1002, ""QuestionFlag"": 1, ""Status"": 1},
            {""QID"": 101, ""AID"": 1011, ""QuestionFlag"": 2, ""Status"": 3},
            {""QID"": 102, ""QuestionFlag"": 3, ""Status"": 1, ""From_Range"": 20, ""To_Range"": 80}]", 7));
        var changed = Read(vendor);
        // Status 3 on a range question deletes its stored range.
        Assert.True(vendor.SaveVendorQuesAns(@"[{""QID"": 102, ""QuestionFlag"": 3, ""Status"": 3}]", 7));
        var deleted = Read(vendor);

        Assert.Equal(new[] { "1", "0" }, Checked(stored, 100));
        Assert.Equal(new[] { "1", "1" }, Checked(stored, 101));
        Assert.Equal(new[] { "1", "50", "150" }, Range(stored));
        Assert.Equal(new[] { "0", "1" }, Checked(changed, 100));
        Assert.Equal(new[] { "0", "1" }, Checked(changed, 101));
        Assert.Equal(new[] { "1", "20", "80" }, Range(changed));
        // With no range stored, the tree falls back to checked 0, 0 and 100, and VQueAnsRange is
        // -1.
        Assert.Equal(new[] { "0", "0", "100" }, Range(deleted));
        Assert.Equal("-1", Db.Texts(deleted, "/Questions/Question[QId=102]/VQueAnsRange")[0]);
    }

    [Fact]
    public void AnAnswerValueOpensItsSubQuestions()
    {
        Db.Run(Questions + "INSERT INTO VendorAnswer (Vendor_Id, Question_Id, Answer_Id) VALUES (7, 103, 1032);");

        var doc = Read(new VendorXML());

        // Answer 1012 has Ans_Value 1, which matches question 103's Open_Value, so 103 nests under
        // that answer with AnswerParantId 1012.
        string music = "/Questions/Question[QId=101]/Ans/Answ[AnswerId=1012]/Parents/Parent";
        Assert.Equal(new[] { "103" }, Db.Texts(doc, music + "/QId"));
        Assert.Equal(new[] { "1012" }, Db.Texts(doc, music + "/AnswerParantId"));
        Assert.Equal(new[] { "0", "1" }, Db.Texts(doc, music + "/Ans/Answ/checked"));
        // Answer 1011 has value 0 and so opens nothing, and question 103 does not also appear
        // under question 101 itself.
        Assert.Empty(Db.Texts(doc, "/Questions/Question[QId=101]/Ans/Answ[AnswerId=1011]/Parents"));
        Assert.Empty(Db.Texts(doc, "/Questions/Question[QId=101]/Parents"));
    }

    [Fact]
    public void RangeSubQuestionsShowTheirOwnRanges()
    {
        // Range sub-question 106 opens under answer 1012 of question 101. Sub-question 107 has
        // Open_Value 0, so it sits under question 102.
        Db.Run(Questions + @"
            INSERT INTO QuestionMaster (Id, Category_Id, Question, Question_Flag, ParentId, Open_Value)
            VALUES (106, 10, 'Budget', 3, 101, 1), (107, 10, 'Nights', 3, 102, 0);
            INSERT INTO VendorAnswerRange (Vendor_Id, Question_Id, From_Range, To_Range) VALUES (7, 106, 30, 60), (7, 107, 2, 5);");
        VendorXML vendor = new VendorXML();

        // The current reader and the OLD reader must both give the same ranges.
        foreach (var doc in new[] { Read(vendor), Db.Xml(path => vendor.GetQuesAnsByCatIdOLD(10, path, 7)) })
        {
            Assert.Equal(new[] { "1", "30", "60" }, Range(doc, "/Questions/Question[QId=101]/Ans/Answ[AnswerId=1012]/Parents/Parent[QId=106]"));
            Assert.Equal(new[] { "1", "2", "5" }, Range(doc, "/Questions/Question[QId=102]/Parents/Parent[QId=107]"));
            // Question 102 itself has no stored range, so the defaults show.
            Assert.Equal(new[] { "0", "0", "100" }, Range(doc));
            // Multiple-choice question 101 has no range elements of its own, so every join is
            // empty.
            Assert.Equal(new[] { "", "", "" }, Range(doc, "/Questions/Question[QId=101]"));
        }
    }

    [Fact]
    public void GetQuesAnsByCatIdOLDShowsTheQuestionsAndTheVendorsAnswers()
    {
        Db.Run(Questions + "INSERT INTO VendorAnswer (Vendor_Id, Question_Id, Answer_Id) VALUES (7, 100, 1002);");

        var doc = Db.Xml(path => new VendorXML().GetQuesAnsByCatIdOLD(10, path, 7));

        Assert.Equal(new[] { "100", "101", "102" }, Db.Texts(doc, "/Questions/Question/QId"));
        // Answer 1002, inserted straight into VendorAnswer, shows as checked.
        Assert.Equal(new[] { "0", "1" }, Checked(doc, 100));
        Assert.Equal(new[] { "103" }, Db.Texts(doc, "/Questions/Question[QId=101]/Ans/Answ[AnswerId=1012]/Parents/Parent/QId"));
    }
}
