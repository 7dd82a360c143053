/*
 * A view model for one registry detection rule that is built from, and converted back to, the
 * toolkit's registry rule type. The selected detection method and operator decide which option
 * lists the user is offered. Changing the value name swaps the method labels between key and value
 * wording, and changing the method resets the operator list. Edit works on a copy shown in a
 * dialog and copies its fields back only when the primary button is chosen. Save shortens a full
 * hive prefix once validation passes, and Description rebuilds a one-line summary whenever a
 * contributing property changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MasterPackager.WinUI.Commons.Dialogs;
using MasterPackager.WinUI.Commons.Validation;

namespace MasterWrapper.UI.Detection;

internal partial class RegistryDetectionRule : ObservableValidatorExt, IAppDetectionRule
{
    /// <summary>
    /// Assigned by every constructor; Edit dereferences it with the null-forgiving operator.
    /// </summary>
    private readonly IDialogManager? _dialogManager;

    /// <summary>
    /// Save walks these entries with its own case-insensitive StartsWith; the trailing backslash
    /// means only a whole hive segment matches, so "HKEY_USERS\X" matches but "HKEY_USERSX" does
    /// not.
    /// </summary>
    private static readonly Dictionary<string, string> HiveMap = new(StringComparer.OrdinalIgnoreCase)
    {
        { "HKEY_LOCAL_MACHINE\\", "HKLM\\" },
        { "HKEY_CURRENT_USER\\", "HKCU\\" },
        { "HKEY_CLASSES_ROOT\\", "HKCR\\" },
        { "HKEY_USERS\\", "HKU\\" },
        { "HKEY_CURRENT_CONFIG\\", "HKCC\\" }
    };

    /// <summary>
    /// Method labels used when no value name is set; the keys match DetectionMethodsValueCollection
    /// one for one, so a selected key stays valid when the lists are swapped.
    /// </summary>
    private static readonly ImmutableList<KeyValuePair<string, string>> DetectionMethodsKeyCollection =
        ImmutableList.Create(
            new KeyValuePair<string, string>("KeyExists", "Key exists"),
            new KeyValuePair<string, string>("KeyDoesNotExist", "Key does not exist"),
            new KeyValuePair<string, string>("StringComparison", "String comparison"),
            new KeyValuePair<string, string>("VersionComparison", "Version comparison"),
            new KeyValuePair<string, string>("IntegerComparison", "Integer comparison")
        );

    /// <summary>
    /// Same keys with value wording, used whenever ValueName is non-empty.
    /// </summary>
    private static readonly ImmutableList<KeyValuePair<string, string>> DetectionMethodsValueCollection =
        ImmutableList.Create(
            new KeyValuePair<string, string>("KeyExists", "Value exists"),
            new KeyValuePair<string, string>("KeyDoesNotExist", "Value does not exist"),
            new KeyValuePair<string, string>("StringComparison", "String comparison"),
            new KeyValuePair<string, string>("VersionComparison", "Version comparison"),
            new KeyValuePair<string, string>("IntegerComparison", "Integer comparison")
        );

    /// <summary>
    /// The only operators offered for StringComparison.
    /// </summary>
    private static readonly ImmutableList<KeyValuePair<string, string>> StringOperatorCollection = ImmutableList.Create(
        new KeyValuePair<string, string>("Equals", "Equals"),
        new KeyValuePair<string, string>("NotEqualTo", "Not equal to")
    );

    /// <summary>
    /// Operators for every other method; Description also looks labels up here, which works for
    /// string operators because both of them appear in this list too.
    /// </summary>
    private static readonly ImmutableList<KeyValuePair<string, string>> OperatorCollection = ImmutableList.Create(
        new KeyValuePair<string, string>("Equals", "Equals"),
        new KeyValuePair<string, string>("NotEqualTo", "Not equal to"),
        new KeyValuePair<string, string>("GreaterThanOrEqualTo", "Greater than or equal to"),
        new KeyValuePair<string, string>("GreaterThan", "Greater than"),
        new KeyValuePair<string, string>("LessThanOrEqualTo", "Less than or equal to"),
        new KeyValuePair<string, string>("LessThan", "Less than")
    );

    /// <summary>
    /// Defaults to KeyExists with Equals; assigning backing fields directly keeps the partial
    /// change hooks from running.
    /// </summary>
    public RegistryDetectionRule(IDialogManager dialogManager)
    {
        _dialogManager = dialogManager;
        _selectedDetectionMethod = DetectionMethodsKeyCollection.First().Key;
        _detectionMethods = DetectionMethodsKeyCollection.ToList();
        _operators = OperatorCollection.ToList();
        _selectedOperator = OperatorCollection.First().Key;
    }

    /// <summary>
    /// Lists are derived before the selections are set: methods from the value name, operators from
    /// the method, so the loaded method and operator are not reset by the hooks.
    /// </summary>
    public RegistryDetectionRule(IDialogManager dialogManager, MasterPackager.AppDeployToolkit.Detection.RegistryDetectionRule rule)
    {
        _dialogManager = dialogManager;
        _keyPath = rule.KeyPath;
        _valueName = rule.ValueName;
        _detectionMethods = GetDetectionMethods(_valueName);
        _selectedDetectionMethod = rule.DetectionMethod;
        _operators = GetOperators(_selectedDetectionMethod);
        _selectedOperator = rule.Operator;
        _value = rule.Value;
        _is32bit = rule.Is32bit;
    }

    /// <summary>
    /// Copy used by Edit; both objects reference the same list instances until a hook replaces
    /// them.
    /// </summary>
    public RegistryDetectionRule(RegistryDetectionRule other)
    {
        _dialogManager = other._dialogManager;
        _keyPath = other._keyPath;
        _valueName = other._valueName;
        _selectedDetectionMethod = other._selectedDetectionMethod;
        _operators = other._operators;
        _detectionMethods = other._detectionMethods;
        _selectedOperator = other._selectedOperator;
        _value = other._value;
        _is32bit = other._is32bit;
        _isPredefinedDetection = other._isPredefinedDetection;
    }
    public string DisplayValue => IsPredefinedDetection ? "Predefined registry" : "Registry";
    public string? Description
    {
        get
        {
            var values = new List<string>();

            if (!string.IsNullOrEmpty(ValueName))
                values.Add($"Value Name: {ValueName}");
            // The label comes from the current DetectionMethods list, so it follows key or value
            // wording; an unmatched key yields the default pair and an empty label.
            values.Add($"Detection method: {DetectionMethods.Where(x => x.Key.Equals(SelectedDetectionMethod)).FirstOrDefault().Value}");
            // Existence checks have no operator or comparison value, so those parts are left out
            // of the summary.
            if (!"KeyExists".Equals(SelectedDetectionMethod) && !"KeyDoesNotExist".Equals(SelectedDetectionMethod))
            {
                values.Add($"Operator: {OperatorCollection.Where(x => x.Key.Equals(SelectedOperator)).FirstOrDefault().Value}");
                if (!string.IsNullOrEmpty(Value))
                    values.Add($"Value: {Value}");
            }
            if (Is32bit)
                values.Add("32-bit: true");
            // E.g. value name "Version", VersionComparison, GreaterThanOrEqualTo and "2.0" give
            // "Value Name: Version | Detection method: Version comparison | Operator: Greater than
            // or equal to | Value: 2.0".
            return string.Join(" | ", values);
        }
    }

    [RelayCommand(CanExecute = nameof(CanEditRule))]
    private async Task Edit()
    {
        var clone = new RegistryDetectionRule(this);
        // Edits land on the clone, so cancelling leaves this rule untouched.
        var result = await _dialogManager!.ShowDialogAsync(clone);

        if (result == Microsoft.UI.Xaml.Controls.ContentDialogResult.Primary)
        {
            // ValueName goes first because it rebuilds the method list, and the method goes before
            // the operator because a method change resets the operator to the first entry.
            KeyPath = clone.KeyPath;
            ValueName = clone.ValueName;
            SelectedDetectionMethod = clone.SelectedDetectionMethod;
            SelectedOperator = clone.SelectedOperator;
            Value = clone.Value;
            Is32bit = clone.Is32bit;
        }
    }

    private bool CanEditRule() => !IsPredefinedDetection;

    [RelayCommand]
    private async Task Save()
    {
        Validate();
        // The key path is rewritten only when validation reports no errors.
        if (!HasErrors)
        {
            foreach (var (fullHive, shortHive) in HiveMap)
            {
                if (KeyPath.StartsWith(fullHive, StringComparison.OrdinalIgnoreCase))
                {
                    // E.g. "hkey_local_machine\Software\App" becomes "HKLM\Software\App"; the loop
                    // stops at the first match.
                    KeyPath = shortHive + KeyPath.Substring(fullHive.Length);
                    break;
                }
            }
        }
    }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Description)),
        NotifyDataErrorInfo, Required(ErrorMessage = "Key path is required."), ValidRegistryKeyPathSyntax(ErrorMessage = "Remove colon after hive name.")]
    private string _keyPath;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Description))]
    private string _valueName;

    /// <summary>
    /// Runs before the new value is stored; re-assigning the saved method key keeps the selection,
    /// since both lists share the same keys.
    /// </summary>
    partial void OnValueNameChanging(string value)
    {
        var oldMethod = SelectedDetectionMethod;
        DetectionMethods = GetDetectionMethods(value);
        SelectedDetectionMethod = oldMethod;
    }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Description))]
    private string _selectedDetectionMethod;

    /// <summary>
    /// Every method change replaces the operator list and selects its first entry, which is Equals
    /// in both lists.
    /// </summary>
    partial void OnSelectedDetectionMethodChanging(string value)
    {
        Operators = GetOperators(value);
        SelectedOperator = Operators[0].Key;
    }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Description))]
    private string _selectedOperator;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Description)),
        NotifyDataErrorInfo, ValidRegistryDetectionMethod]
    private string _value;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Description))]
    private bool _is32bit;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Description))]
    private bool _isPredefinedDetection;

    [ObservableProperty]
    private List<KeyValuePair<string, string>> _operators;

    [ObservableProperty]
    private List<KeyValuePair<string, string>> _detectionMethods;

    /// <summary>
    /// StringComparison gets only Equals and NotEqualTo; any other method gets the full list.
    /// </summary>
    private List<KeyValuePair<string, string>> GetOperators(string detectionMethod)
    {
        return detectionMethod == "StringComparison" ? StringOperatorCollection.ToList() : OperatorCollection.ToList();
    }

    /// <summary>
    /// A non-empty value name selects the value wording, otherwise the key wording.
    /// </summary>
    private List<KeyValuePair<string, string>> GetDetectionMethods(string valueName)
    {
        return !string.IsNullOrEmpty(valueName) ? DetectionMethodsValueCollection.ToList() : DetectionMethodsKeyCollection.ToList();
    }

    /// <summary>
    /// Copies the editable fields into a new toolkit rule; IsPredefinedDetection is not carried
    /// over.
    /// </summary>
    public MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule ToPackageInfoDetectionRule()
    {
        return new MasterPackager.AppDeployToolkit.Detection.RegistryDetectionRule
        {
            KeyPath = KeyPath,
            ValueName = ValueName,
            DetectionMethod = SelectedDetectionMethod,
            Operator = SelectedOperator,
            Value = Value,
            Is32bit = Is32bit
        };
    }
}
