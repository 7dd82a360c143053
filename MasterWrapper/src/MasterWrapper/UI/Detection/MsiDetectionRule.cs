/*
 * A WinUI view-model for an MSI product-code detection rule: it holds the product code, the
 * version-check flag, the comparison operator and the version as observable, validated properties,
 * and converts to and from the toolkit's MsiDetectionRule (MDR). Edit works on a copy shown in a
 * dialog and copies values back only when the primary button is chosen, so cancelling leaves this
 * rule unchanged. BrowseMsiFile fills the code and version from a picked .msi file's Property
 * table.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MasterPackager.AppDeployToolkit.Detection;
using MasterPackager.Commons;
using MasterPackager.Database;
using MasterPackager.WinUI.Commons.Dialogs;
using MasterPackager.WinUI.Commons.Validation;
using Microsoft.UI.Xaml.Controls;
using MDR = MasterPackager.AppDeployToolkit.Detection.MsiDetectionRule;

namespace MasterWrapper.UI.Detection;

internal partial class MsiDetectionRule : ObservableValidatorExt, IAppDetectionRule
{
	/// <summary>
	/// Keys are the operator values stored in the rule, and values are the labels shown to the
	/// user; the first entry is the default for new rules.
	/// </summary>
	private static readonly ImmutableList<KeyValuePair<string, string>> OperatorCollection =
	[
		new KeyValuePair<string, string>("Equals", "Equals"),
		new KeyValuePair<string, string>("NotEqualTo", "Not equal to"),
		new KeyValuePair<string, string>("GreaterThanOrEqualTo", "Greater than or equal to"),
		new KeyValuePair<string, string>("GreaterThan", "Greater than"),
		new KeyValuePair<string, string>("LessThanOrEqualTo", "Less than or equal to"),
		new KeyValuePair<string, string>("LessThan", "Less than"),
	];

	private readonly IDialogManager _dialogManager;

	/// <summary>
	/// NotifyDataErrorInfo validates on every set, so an empty or non-GUID code shows an error at
	/// once.
	/// </summary>
	[ObservableProperty]
	[NotifyDataErrorInfo]
	[Required(ErrorMessage = "ProductCode is required.")]
	[ValidGuid(ErrorMessage = "ProductCode must be a valid GUID.")]
	private string _productCode;

	/// <summary>
	/// Description reads this and the next two fields, so each change raises its notification too.
	/// </summary>
	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(Description))]
	private bool _shouldCheckVersion;

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(Description))]
	private string _selectedOperator;

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(Description))]
	[NotifyDataErrorInfo]
	[ValidVersion(ErrorMessage = "ProductVersion must be a valid version.")]
	private string _productVersion;

	public MsiDetectionRule(IDialogManager dialogManager)
	{
		_dialogManager = dialogManager;
		// New rules start at "Equals", so Description can show an operator as soon as version
		// checking is turned on.
		_selectedOperator = OperatorCollection[0].Key;
	}

	public MsiDetectionRule(IDialogManager dialogManager, MDR rule)
	{
		_dialogManager = dialogManager;
		_productCode = rule.ProductCode;
		_shouldCheckVersion = rule.ShouldCheckVersion;
		_selectedOperator = rule.Operator;
		_productVersion = rule.ProductVersion;
	}

	/// <summary>
	/// Used by Edit to make a working copy that shares the same dialog manager.
	/// </summary>
	public MsiDetectionRule(MsiDetectionRule other)
	{
		_dialogManager = other._dialogManager;
		_productCode = other._productCode;
		_shouldCheckVersion = other._shouldCheckVersion;
		_selectedOperator = other._selectedOperator;
		_productVersion = other._productVersion;
	}

	public ImmutableList<KeyValuePair<string, string>> Operators => OperatorCollection;

	public string DisplayValue => "MSI Product Code";

	public string Description
	{
		get
		{
			// Example: true, "GreaterThan" and "1.2" give "Check version: True | Operator: Greater
			// than | ProductVersion: 1.2"; a key not in the list yields a default pair, so the
			// label is empty.
			var values = new List<string> { $"Check version: {ShouldCheckVersion}" };
			if (ShouldCheckVersion)
			{
				if (string.IsNullOrEmpty(SelectedOperator) is false)
					values.Add($"Operator: {OperatorCollection.Where(x => x.Key.Equals(SelectedOperator)).FirstOrDefault().Value}");

				if (string.IsNullOrEmpty(ProductVersion) is false)
					values.Add($"ProductVersion: {ProductVersion}");
			}

			return string.Join(" | ", values);
		}
	}

	/// <summary>
	/// Copies the current values as they stand, without running validation first.
	/// </summary>
	public MasterPackager.AppDeployToolkit.Detection.IAppDetectionRule ToPackageInfoDetectionRule()
	{
		return new MDR
		{
			ProductCode = ProductCode,
			ShouldCheckVersion = ShouldCheckVersion,
			Operator = SelectedOperator,
			ProductVersion = ProductVersion,
		};
	}

	[RelayCommand]
	private async Task BrowseMsiFile()
	{
		var result = await _dialogManager.PickFile(".msi");
		if ((result is not null) && (result.Path.IsNotEmpty()))
		{
			try
			{
				// Uses the shared static database manager, so the finally block closes it even
				// when a lookup throws.
				MsiDatabaseManager.OpenDatabase(result.Path, null);
				var propertyTable = MsiDatabaseManager.GetDatabase().FindTable("Property");
				// A missing Property table or row sets the property to null.
				ProductCode = propertyTable?.FindRows().Where("Property", "ProductCode").GetSingleResult()?["Value"].ValueAsString().Trim();
				ProductVersion = propertyTable?.FindRows().Where("Property", "ProductVersion").GetSingleResult()?["Value"].ValueAsString().Trim();
			}
			finally
			{
				MsiDatabaseManager.CloseDatabase();
			}
		}
	}

	[RelayCommand]
	private async Task Edit()
	{
		var clone = new MsiDetectionRule(this);
		if (ContentDialogResult.Primary.Equals(await _dialogManager.ShowDialogAsync(clone)))
		{
			ProductCode = clone.ProductCode;
			ShouldCheckVersion = clone.ShouldCheckVersion;
			SelectedOperator = clone.SelectedOperator;
			ProductVersion = clone.ProductVersion;
		}
	}

	[RelayCommand]
	private async Task Save()
	{
		// Runs validation on all properties so their errors surface through the data-error
		// notifications.
		Validate();
	}
}
