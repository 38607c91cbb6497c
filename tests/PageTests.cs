using System;
using System.IO;
using AttributeMapping_SL.Host;
using Xunit;

// Each test starts the page on a form file and the sample data, clicks, and reads what the host printed.
public class PageTests
{
  /// <summary>
  /// Runs once, on first use, and is shared by several tests, so they all read the output of one
  /// select-then-submit pass instead of starting the page again.
  /// </summary>
  static readonly Lazy<string> submitted = new Lazy<string>(() => Run("sample/form.json", "select 1", "submit"));

  static string Run(string form, params string[] clicks)
  {
    var output = new StringWriter();
    // The clicks are joined with newlines to act as the host's input, one per line, and the lookup
    // records always come from sample/crm.json.
    Program.Run(form, "sample/crm.json", new StringReader(string.Join("\n", clicks)), output);
    return output.ToString();
  }

  // The sample form with one change.
  static string Form(string from, string to)
  {
    // Each call writes a new temp file, and Replace changes every match of the text, not just the
    // first.
    var path = Path.GetTempFileName();
    File.WriteAllText(path, File.ReadAllText("sample/form.json").Replace(from, to));
    return path;
  }

  [Fact]
  public void OpenListsVisibleLookupsThatHaveAValue()
  {
    // With no clicks the input is empty, so the output holds only what the page prints on opening,
    // and the lookups appear in this order.
    Assert.StartsWith("1. Select: False | Lookup: Company Name | Value: Contoso\n2. Select: False | Lookup: Currency | Value: US Dollar\nparentcustomerid", Run("sample/form.json"));
  }

  [Fact]
  public void CloseClosesTheWindow()
  {
    Assert.EndsWith("window closed\n", Run("sample/form.json", "close"));
  }

  [Fact]
  public void SubmitCopiesMappedValuesByFieldType()
  {
    Assert.Contains("Trace: \naccount\nColumns: ", submitted.Value);
    // Each line of this expected tail is one column's copied value, in the exact order the host
    // prints them.
    Assert.EndsWith("telephone1 = \"555-0111\"\nfax = \"555-0100\"\naddress1_line1 = null\naddress1_line2 = null\n"
      + "description = \"Key account.\\nRenews in spring.\"\ndonotphone = true\ncreditlimit = 25000.5\npreferredcontactmethodcode = 3\n"
      + "new_employees = 120\nnew_discount = 7.25\naddress1_latitude = 47.6062\nlastusedincampaign = null\nnew_currencyid = null\n", submitted.Value);
    // Two lookups of one entity type each read their own record.
    Assert.Contains("555-0222", Run(Form("transactioncurrency\"", "account\""), "select 1", "select 2", "submit"));
  }

  [Fact]
  public void SubmitAndCloseFillsTheFormThenClosesWithTheTraceHidden()
  {
    var output = Run("sample/form.json", "select 1", "submitclose");
    Assert.Contains("telephone1 = \"555-0111\"", output);
    Assert.DoesNotContain("Trace:", output);
    Assert.EndsWith("window closed\n", output);
  }

  [Fact]
  public void OnlyMapsOfTheFormsEntityWithNoParentAndNoChildAreRead()
  {
    // The trailing " |" matches only a column's own trace entry, not its "column = value" line.
    foreach (var column in new[] { "address1_line1 |", "address1_line2 |", "emailaddress1 |" })
      Assert.DoesNotContain(column, submitted.Value);
  }

  [Fact]
  public void WithNoMapsNothingIsCopiedAndTheWindowStaysOpen()
  {
    var output = Run("sample/form.json", "select 2", "submitclose");
    Assert.DoesNotContain("555-0111", output);
    Assert.DoesNotContain("window closed", output);
  }

  [Fact]
  public void ALinkedRecordThatIsNotFoundFillsNothingAndThePageGoesOn()
  {
    // The form edit leaves its link with no record in the sample data; the extra "submit" after
    // "submitclose" shows the page still takes clicks.
    var output = Run(Form("5F01", "5F99"), "select 1", "submitclose", "submit");
    Assert.Contains("Trace: \naccount\n", output);
    Assert.DoesNotContain("555-0111", output);
    Assert.DoesNotContain("window closed", output);
  }

  [Fact]
  public void AControlWhoseValueCannotBeSetIsLoggedAndTheLoopGoesOn()
  {
    // Every "boolean" type in the form becomes "integer", so donotphone gets logged while
    // telephone1 is still filled.
    var output = Run(Form("\"boolean\"", "\"integer\""), "select 1", "submit");
    Assert.Contains("\n controlType: standard | controlName: donotphone | ", output);
    Assert.Contains("telephone1 = \"555-0111\"", output);
  }
}
