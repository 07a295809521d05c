/*
 * The texts of the plug-in's windows, in English.
 */
namespace Obsalin;

/// <summary>
/// Forms take these texts through CT.Current. FrmTemplate.TranslateForm copies them onto its labels
/// and button, and ShowSession formats Counts on each refresh.
/// </summary>
public class CT : Sunny.UI.BaseConfig<CT>
{
    public string Options { get; set; } = "Options";
    public string Filters { get; set; } = "Filters";
    public string Login { get; set; } = "Login";
    public string Username { get; set; } = "Username";
    public string Password { get; set; } = "Password";
    public string IsSaveOnlyHasPhone { get; set; } = "Save only ads with a phone";
    public string Interval { get; set; } = "Interval";
    public string GetList { get; set; } = "Get list";
    public string GetDetail { get; set; } = "Get detail";
    public string NextPage { get; set; } = "Next page";
    public string Seconds { get; set; } = "seconds";
    public string FilterBlockedUrls { get; set; } = "Blocked URLs (separated by |)";
    public string ResetDefault { get; set; } = "Reset default";
    public string PhoneInitial { get; set; } = "only phones that start so are kept";
    public string SearchKeyword { get; set; } = "Keyword";
    public string Category { get; set; } = "Category";
    public string TargetLimit { get; set; } = "Limit";
    /// <summary>
    /// This is a composite format filled in order with the inserted, updated and ignored counts.
    /// Keep exactly three placeholders, because ShowSession passes three values and a test builds
    /// its expected label from this same format.
    /// </summary>
    public string Counts { get; set; } = "Inserted: {0}  Updated: {1}  Ignored: {2}";
}
