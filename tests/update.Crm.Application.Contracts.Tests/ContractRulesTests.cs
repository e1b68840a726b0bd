/*
 * Checks contract rules through public behaviour. FieldFilter is deserialized with XmlSerializer
 * from old and new element names, and SurveyQuestion.Type picks a question type by precedence.
 */
using System.IO;
using System.Xml.Serialization;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using Xunit;

public class ContractRulesTests
{
    /// <summary>
    /// Wraps the given elements in a FieldFilter root and deserializes them.
    /// </summary>
    private static FieldFilter Read(string body) =>
        (FieldFilter)new XmlSerializer(typeof(FieldFilter)).Deserialize(new StringReader("<FieldFilter>" + body + "</FieldFilter>"));

    [Fact]
    public void FieldFilter_reads_old_and_new_element_names_and_skips_unknown_ones()
    {
        var f = Read("<InfoArea>FI</InfoArea><FieldIndex>7</FieldIndex><Unknown><x/></Unknown><CompareOperator>=</CompareOperator>"
            + "<Value>A</Value><AutoWildcard>true</AutoWildcard><LinkId>3</LinkId>");
        // InfoArea and FieldIndex fill InfoAreaId and FieldId, the Unknown element is skipped, and
        // AutoWildcard true gives Append.
        Assert.Equal(new object[] { "FI", 7, "=", "A", WildcardMode.Append, 3 },
            new object[] { f.InfoAreaId, f.FieldId, f.CompareOperator, f.Value, f.Wildcard, f.LinkId });
        // AutoWildcardEnclose false next to AutoWildcard true gives None, not Append.
        Assert.Equal(WildcardMode.None, Read("<AutoWildcard>true</AutoWildcard><AutoWildcardEnclose>false</AutoWildcardEnclose>").Wildcard);
        Assert.Equal(WildcardMode.Enclose, Read("<Wildcard>Enclose</Wildcard>").Wildcard);
        // An empty filter leaves FieldId at -1.
        Assert.Equal(-1, Read("").FieldId);
    }

    [Fact]
    public void SurveyQuestion_type_follows_field_then_multiple_then_free_then_answers()
    {
        // Multiple answers take precedence over an editable answer, and setting Field then
        // overrides both.
        var q = new SurveyQuestion { AllowMultipleAnswers = true, AnswerIsEditable = true };
        Assert.Equal(QuestionType.Multiple, q.Type);
        q.Field = new FieldUid("FI", 0);
        Assert.Equal(QuestionType.Field, q.Type);
        Assert.Equal(QuestionType.Free, new SurveyQuestion { AnswerIsEditable = true }.Type);
        // An answers array, even an empty one, makes the type Single when nothing else is set.
        Assert.Equal(QuestionType.Single, new SurveyQuestion { Answers = new SurveyQuestionAnswer[0] }.Type);
        Assert.Equal(QuestionType.None, new SurveyQuestion().Type);
    }
}
