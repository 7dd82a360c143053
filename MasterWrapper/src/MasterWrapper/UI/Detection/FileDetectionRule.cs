/*
 * View model for a detection rule that checks a file or folder, edited in a dialog and converted
 * to and from the package's stored file rule. Each editable field is an observable property that
 * also raises a change for Description, and some are validated as they are set. One constructor
 * fills defaults, one loads a stored rule, and one copies another instance. Edit shows a copy in a
 * dialog and writes its fields back only when the primary button closes it, so cancelling leaves
 * this instance unchanged. ToPackageInfoDetectionRule turns the state back into a stored rule,
 * folding Date and Time into Value for the date methods.
 */
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MasterPackager.AppDeployToolkit.Detection;
using MasterPackager.WinUI.Commons.Dialogs;
using MasterPackager.WinUI.Commons.Validation;
using Microsoft.UI.Xaml.Controls;

namespace MasterWrapper.UI.Detection;

internal partial class FileDetectionRule : ObservableValidatorExt, IAppDetectionRule
{
    /// <summary>
    /// Keys are stored in the package rule and compared as strings elsewhere in this class; values
    /// are display labels. The first entry is the default for new rules.
    /// </summary>
    private static readonly ImmutableList<KeyValuePair<string, string>> DetectionMethodsCollection =
    [
        new("FileOrFolderExists", "File or folder exists"), new("DateModified", "Date modified"),
        new("DateCreated", "Date created"), new("VersionComparison", "Version comparison"),
        new("SizeInMB", "Size in MB")
    ];

    /// <summary>
    /// The first entry, Equals, is the default operator for new rules.
    /// </summary>
    private static readonly ImmutableList<KeyValuePair<string, string>> OperatorCollection =
    [
        new("Equals", "Equals"), new("NotEqualTo", "Not equal to"),
        new("GreaterThanOrEqualTo", "Greater than or equal to"), new("GreaterThan", "Greater than"),
        new("LessThanOrEqualTo", "Less than or equal to"), new("LessThan", "Less than")
    ];

    private readonly IDialogManager _dialogManager;

    /// <summary>
    /// Each of these fields feeds Description, so setting one also raises a change for Description;
    /// fields with NotifyDataErrorInfo are validated whenever they are set.
    /// </summary>
    [ObservableProperty]
    [Required(ErrorMessage = "File path is required.")]
    [ValidFileDetectionPath]
    [NotifyPropertyChangedFor(nameof(Description))]
    [NotifyDataErrorInfo]
    private string _path;

    [ObservableProperty]
    [Required(ErrorMessage = "File or folder name is required.")]
    [ValidFileDetectionFileOrFolder]
    [NotifyPropertyChangedFor(nameof(Description))]
    [NotifyDataErrorInfo]
    private string _fileOrFolder;

    [ObservableProperty]
    [Required(ErrorMessage = "Detection method is required.")]
    [NotifyPropertyChangedFor(nameof(Description))]
    [NotifyDataErrorInfo]
    private string _selectedDetectionMethod;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Description))]
    private string _selectedOperator;

    [ObservableProperty]
    [ValidFileDetectionMethod]
    [NotifyPropertyChangedFor(nameof(Description))]
    [NotifyDataErrorInfo]
    private string? _value;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Description))]
    private bool _is32bit;

    /// <summary>
    /// Date and Time are edited separately and used only by the DateModified and DateCreated
    /// methods; only the date part of Date is combined with Time.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Description))]
    private DateTimeOffset _date;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Description))]
    private TimeSpan _time;

    public FileDetectionRule(IDialogManager dialogManager)
    {
        _dialogManager = dialogManager;

        _selectedOperator = OperatorCollection[0].Key;
        _selectedDetectionMethod = DetectionMethodsCollection[0].Key;
        // New rules start at midnight on January 1 of the current year.
        _date = new DateTime(DateTime.Now.Year, 1, 1);
        _time = new TimeSpan();
    }

    /// <summary>
    /// Backing fields are assigned directly, so no change notifications or validation run while
    /// loading.
    /// </summary>
    public FileDetectionRule(IDialogManager dialogManager, MasterPackager.AppDeployToolkit.Detection.FileDetectionRule rule)
    {
        _dialogManager = dialogManager;
        _path = rule.Path;
        _fileOrFolder = rule.FileOrFolder;
        _selectedDetectionMethod = rule.DetectionMethod;
        _selectedOperator = rule.Operator;
        _value = rule.Value;

        // Date and Time are rebuilt from Value only for the date methods and only when it parses;
        // otherwise they fall back to the defaults while Value is kept as stored.
        if ((SelectedDetectionMethod == "DateModified" || SelectedDetectionMethod == "DateCreated")
            && DateTimeOffset.TryParse(rule.Value, out var parsedDate))
        {
            _date = parsedDate;
            // Date still holds the time of day too, but only Date.Date is used elsewhere, so the
            // time is not counted twice.
            _time = _date.TimeOfDay;
        }
        else
        {
            _date = new DateTime(DateTime.Now.Year, 1, 1);
            _time = new TimeSpan();
        }

        _is32bit = rule.Is32bit;
    }

    /// <summary>
    /// Used by Edit so the dialog works on a separate instance; the dialog manager is shared.
    /// </summary>
    public FileDetectionRule(FileDetectionRule other)
    {
        _dialogManager = other._dialogManager;
        _path = other._path;
        _fileOrFolder = other._fileOrFolder;
        _selectedDetectionMethod = other._selectedDetectionMethod;
        _selectedOperator = other._selectedOperator;
        _value = other._value;
        _date = other._date;
        _time = other._time;
        _is32bit = other._is32bit;
    }

    public ImmutableList<KeyValuePair<string, string>> DetectionMethods => DetectionMethodsCollection;

    public ImmutableList<KeyValuePair<string, string>> Operators => OperatorCollection;

    public string DisplayValue => "File";

    /// <summary>
    /// Example: FileOrFolderExists on app.exe with Is32bit set gives "File or folder: app.exe |
    /// Detection method: File or folder exists | 32-bit: true". Path is never shown.
    /// </summary>
    public string Description
    {
        get
        {
            List<string> result =
            [
                $"File or folder: {FileOrFolder}",
                $"Detection method: {DetectionMethodsCollection.Where(x => x.Key.Equals(SelectedDetectionMethod)).FirstOrDefault().Value}"
            ];

            // An existence check has no operator or value to show.
            if (!"FileOrFolderExists".Equals(SelectedDetectionMethod))
            {
                result.Add(
                    $"Operator: {OperatorCollection.Where(x => x.Key.Equals(SelectedOperator)).FirstOrDefault().Value}");

                if ("DateModified".Equals(SelectedDetectionMethod) || "DateCreated".Equals(SelectedDetectionMethod))
                {
                    // Uses the current culture's short date and time format.
                    result.Add($"Value: {Date.Date + Time:g}");
                }
                else
                {
                    result.Add($"Value: {Value}");
                }
            }

            if (Is32bit)
            {
                result.Add("32-bit: true");
            }

            return string.Join(" | ", result);
        }
    }

    /// <summary>
    /// For the date methods the Value field is ignored and replaced by Date.Date + Time in
    /// round-trip format, a DateTime that carries no offset; other methods pass Value unchanged.
    /// </summary>
    public MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule ToPackageInfoDetectionRule()
    {
        return new MasterPackager.AppDeployToolkit.Detection.FileDetectionRule
        {
            Path = Path,
            FileOrFolder = FileOrFolder,
            DetectionMethod = SelectedDetectionMethod,
            Operator = SelectedOperator,
            Value = SelectedDetectionMethod == "DateModified" || SelectedDetectionMethod == "DateCreated"
                ? (Date.Date + Time).ToString("o")
                : Value,
            Is32bit = Is32bit
        };
    }

    [RelayCommand]
    private async Task Edit()
    {
        var clone = new FileDetectionRule(this);
        var result = await _dialogManager.ShowDialogAsync(clone);

        // Writing back through the properties raises change notifications and runs validation on
        // this instance.
        if (result == ContentDialogResult.Primary)
        {
            Path = clone.Path;
            FileOrFolder = clone.FileOrFolder;
            SelectedDetectionMethod = clone.SelectedDetectionMethod;
            SelectedOperator = clone.SelectedOperator;
            Date = clone.Date;
            Time = clone.Time;
            Value = clone.Value;
            Is32bit = clone.Is32bit;
        }
    }

    [RelayCommand]
    private async Task Save()
    {
        // Only validates all properties; errors are reported through the data error notifications,
        // and nothing is stored.
        Validate();
    }
}
