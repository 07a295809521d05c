/*
 * The options of one account's collection, edited in the settings dialog; intervals are seconds.
 */
namespace Obsalin;

public class AppSettings
{
    public string Url { get; set; } = "https://doska.kg";
    public string PhoneFormat { get; set; } = "ф+996ж 555123456";
    public string FilterPhoneInitial { get; set; } = "";
    public string FilterUrls { get; set; } = "";
    public bool IsSaveOnlyHasPhone { get; set; }
    public int IntervalListMin { get; set; } = 5;
    public int IntervalListMax { get; set; } = 7;
    public int IntervalNextPageMin { get; set; } = 5;
    public int IntervalNextPageMax { get; set; } = 7;
    public int IntervalDetailMin { get; set; } = 5;
    public int IntervalDetailMax { get; set; } = 7;
}
