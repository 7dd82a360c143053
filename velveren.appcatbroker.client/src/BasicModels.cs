namespace velveren.appcatbroker.client {
    using System = global::System;

    /// <summary>
    /// These enum values conform to the feature flag values that are used in SF
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum FeatureFriendlyName
    {

        [System.Runtime.Serialization.EnumMember(Value = @"IntuneSync")]
        IntuneSync = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"PublicCatalog")]
        PublicCatalog = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CustomApps")]
        CustomApps = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PublisherConnection")]
        PublisherConnection = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Notifications")]
        Notifications = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"UpdateRings")]
        UpdateRings = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"NamingConventions")]
        NamingConventions = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"SyncSchedule")]
        SyncSchedule = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"Discovery")]
        Discovery = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"RingsEdit")]
        RingsEdit = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"Reporting")]
        Reporting = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"NoAssignments")]
        NoAssignments = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"ClaimOwnership")]
        ClaimOwnership = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"DeploymentRoleScopeTags")]
        DeploymentRoleScopeTags = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"EntraIdGroupsUserManagment")]
        EntraIdGroupsUserManagment = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"ScriptRunnerPlus")]
        ScriptRunnerPlus = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"DeploymentConfigurationFiles")]
        DeploymentConfigurationFiles = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"DeploymentDependencies")]
        DeploymentDependencies = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"MacOSDeployment")]
        MacOSDeployment = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"MigrationTool")]
        MigrationTool = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"DeploymentTemplates")]
        DeploymentTemplates = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"InternalOnlyNewAssignmentsModel")]
        InternalOnlyNewAssignmentsModel = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"DeploymentESPProfiles")]
        DeploymentESPProfiles = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"DeploymentCategories")]
        DeploymentCategories = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"MultiLanguageConflictingProcesses")]
        MultiLanguageConflictingProcesses = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"AppSets")]
        AppSets = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"NativeDetectionRules")]
        NativeDetectionRules = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"ScriptArguments")]
        ScriptArguments = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"ReturnCode")]
        ReturnCode = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"CustomerFeedback")]
        CustomerFeedback = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"OneClusterPublicCatalogDriveOff")]
        OneClusterPublicCatalogDriveOff = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"SalesforceSupportRequest")]
        SalesforceSupportRequest = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"MigrationToolReadOnly")]
        MigrationToolReadOnly = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"AppVersionsRetention")]
        AppVersionsRetention = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"AgentDeploymentManagement")]
        AgentDeploymentManagement = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"AIBot")]
        AIBot = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"InternalOnlyCustomAppsV2")]
        InternalOnlyCustomAppsV2 = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"PSADTAppMigration")]
        PSADTAppMigration = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"MacOSUpSale")]
        MacOSUpSale = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"LimitsUsageInfo")]
        LimitsUsageInfo = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"MSPInvite")]
        MSPInvite = 40,

        [System.Runtime.Serialization.EnumMember(Value = @"AppSetDetailsPage")]
        AppSetDetailsPage = 41,

        /// <summary>
        /// Helpdesk feature for SF
        /// </summary>
        [System.Runtime.Serialization.EnumMember(Value = @"HelpDesk")]
        HelpDesk = 42,

        [System.Runtime.Serialization.EnumMember(Value = @"CustomAppsUninstall")]
        CustomAppsUninstall = 43,

        [System.Runtime.Serialization.EnumMember(Value = @"BrandingPSADT")]
        BrandingPSADT = 44,

        [System.Runtime.Serialization.EnumMember(Value = @"AgentInternalChannelDeployment")]
        AgentInternalChannelDeployment = 45,

        [System.Runtime.Serialization.EnumMember(Value = @"VelverenScripts")]
        VelverenScripts = 46,

        [System.Runtime.Serialization.EnumMember(Value = @"WindowsARM")]
        WindowsARM = 47,

        [System.Runtime.Serialization.EnumMember(Value = @"EmbedPsadtModule")]
        EmbedPsadtModule = 48,

        [System.Runtime.Serialization.EnumMember(Value = @"AgentSelfUpdate")]
        AgentSelfUpdate = 49,

        [System.Runtime.Serialization.EnumMember(Value = @"AgentBulkEnrollment")]
        AgentBulkEnrollment = 50,

        [System.Runtime.Serialization.EnumMember(Value = @"MigrationDashboardTab")]
        MigrationDashboardTab = 51,

        [System.Runtime.Serialization.EnumMember(Value = @"CustomersLicenseSource")]
        CustomersLicenseSource = 52,

        [System.Runtime.Serialization.EnumMember(Value = @"CustomDeploymentInfo")]
        CustomDeploymentInfo = 53,

        [System.Runtime.Serialization.EnumMember(Value = @"MultipleDomains")]
        MultipleDomains = 54,

        [System.Runtime.Serialization.EnumMember(Value = @"SubscriptionPage")]
        SubscriptionPage = 55,

        [System.Runtime.Serialization.EnumMember(Value = @"IntuneReporting")]
        IntuneReporting = 56,

        [System.Runtime.Serialization.EnumMember(Value = @"SfLicensingSource")]
        SfLicensingSource = 57,

        [System.Runtime.Serialization.EnumMember(Value = @"IntuneConnectionValidation")]
        IntuneConnectionValidation = 58,

        [System.Runtime.Serialization.EnumMember(Value = @"ReportingOnlyUserRole")]
        ReportingOnlyUserRole = 59,

        [System.Runtime.Serialization.EnumMember(Value = @"EnterpriseAppCat")]
        EnterpriseAppCat = 60,

        [System.Runtime.Serialization.EnumMember(Value = @"AiFallbackForPsadt")]
        AiFallbackForPsadt = 61,

        [System.Runtime.Serialization.EnumMember(Value = @"PS1FallbackForPsadt")]
        PS1FallbackForPsadt = 62,

        [System.Runtime.Serialization.EnumMember(Value = @"CustomAppMigrateAsPublicApp")]
        CustomAppMigrateAsPublicApp = 63,

        [System.Runtime.Serialization.EnumMember(Value = @"EnvironmentsDeprecation")]
        EnvironmentsDeprecation = 64,

        [System.Runtime.Serialization.EnumMember(Value = @"ScriptRunnerDeploymentChannels")]
        ScriptRunnerDeploymentChannels = 65,

        [System.Runtime.Serialization.EnumMember(Value = @"MigrationOutdatedAppsDashboard")]
        MigrationOutdatedAppsDashboard = 66,

        [System.Runtime.Serialization.EnumMember(Value = @"ConfigFilesVerification")]
        ConfigFilesVerification = 67,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum FileRuleOperationType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"NotConfigured")]
        NotConfigured = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Exists")]
        Exists = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"ModifiedDate")]
        ModifiedDate = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"CreatedDate")]
        CreatedDate = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Version")]
        Version = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"SizeInMB")]
        SizeInMB = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"DoesNotExist")]
        DoesNotExist = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"SizeInBytes")]
        SizeInBytes = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"AppVersion")]
        AppVersion = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"UnknownFutureValue")]
        UnknownFutureValue = 9,
    }

    /// <summary>
    /// Whether to install for &quot;User&quot;, &quot;System&quot; or &quot;Any&quot;. For EXE default: &quot;System&quot;. For MSI it's not configurable: always &quot;Any&quot;
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum InstallationBehavior
    {

        [System.Runtime.Serialization.EnumMember(Value = @"User")]
        User = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"System")]
        System = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Any")]
        Any = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum InstallerType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"EXE")]
        EXE = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"MSI")]
        MSI = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"MSP")]
        MSP = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PKG")]
        PKG = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"DMG")]
        DMG = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"PS1")]
        PS1 = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RegistryRuleOperationType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"NotConfigured")]
        NotConfigured = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Exists")]
        Exists = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"DoesNotExist")]
        DoesNotExist = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"String")]
        String = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Integer")]
        Integer = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Version")]
        Version = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"AppVersion")]
        AppVersion = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"UnknownFutureValue")]
        UnknownFutureValue = 7,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RequirementArchitecture
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Unspecified")]
        Unspecified = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"x64")]
        X64 = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"x86")]
        X86 = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"ARM")]
        ARM = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Universal")]
        Universal = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RuleOperator
    {

        [System.Runtime.Serialization.EnumMember(Value = @"NotConfigured")]
        NotConfigured = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Equal")]
        Equal = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"NotEqual")]
        NotEqual = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"GreaterThan")]
        GreaterThan = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"GreaterThanOrEqual")]
        GreaterThanOrEqual = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"LessThan")]
        LessThan = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"LessThanOrEqual")]
        LessThanOrEqual = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum ScriptRuleOperationType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"NotConfigured")]
        NotConfigured = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"String")]
        String = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"DateTime")]
        DateTime = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Integer")]
        Integer = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"Float")]
        Float = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Version")]
        Version = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"Boolean")]
        Boolean = 6,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum SqlSearchTarget
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Target32Bit")]
        Target32Bit = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Target64Bit")]
        Target64Bit = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"TargetDefault")]
        TargetDefault = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum UpdateFileType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Unspecified")]
        Unspecified = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Installation")]
        Installation = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Extra")]
        Extra = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"Zip")]
        Zip = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"MST")]
        MST = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"AdditionalConfig")]
        AdditionalConfig = 5,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.7.0.0 (NJsonSchema v11.6.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum UpdateState
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Undefined")]
        Undefined = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"Uploading")]
        Uploading = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"Uploaded")]
        Uploaded = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"UploadFailed")]
        UploadFailed = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"HashMismatch")]
        HashMismatch = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"Verified")]
        Verified = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"VerificationFailed")]
        VerificationFailed = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"Transferred")]
        Transferred = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"TransferFailed")]
        TransferFailed = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"Archived")]
        Archived = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"ArchiveFailed")]
        ArchiveFailed = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"SuccessfullyCompleted")]
        SuccessfullyCompleted = 11,
    }

    /// <summary>
    /// The customer's limits, and in LimitsProgress its usage against them.
    /// </summary>
    public partial class CustomerInfoDto
    {
        public CustomerLimitsDto Limits { get; set; }

        public CustomerLimitsDto LimitsProgress { get; set; }
    }

    public partial class CustomerLimitsDto
    {
        public double CustomAppSizeMb { get; set; }

        public double TotalSizeMb { get; set; }

        public int CustomAppsNumber { get; set; }
    }

    public partial class ProductFilterRequest
    {
        public string DisplayNameSearchString { get; set; }
    }

    public partial class ProductFilterResponse
    {
        public System.Collections.Generic.ICollection<ProductDto> Products { get; set; }
    }

    public partial class ProductDto
    {
        public System.Guid ProductId { get; set; }

        public System.Guid UpdateId { get; set; }

        public int RevisionId { get; set; }

        public string DisplayName { get; set; }

        public InstallerType InstallerType { get; set; }
    }

    /// <summary>
    /// A draft: the ids its files and completion use, and the storage paths its files go to.
    /// </summary>
    public partial class ApplicationCreationResponse
    {
        public System.Guid UpdateId { get; set; }

        public System.Guid ProductId { get; set; }

        public int RevisionId { get; set; }

        public string FileUploadPath { get; set; }

        public string ChunkedFileUploadPath { get; set; }

        public string FileCompleteUploadPath { get; set; }
    }

    public partial class ApplicationUpdateDraftRequest
    {
        public System.Guid ProductId { get; set; }

        public System.Guid UpdateId { get; set; }
    }

    public partial class ApplicationCompletionRequest
    {
        public System.Guid UpdateId { get; set; }

        public System.Guid ProductId { get; set; }

        public int RevisionId { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string Publisher { get; set; }

        public SqlSearchTarget Architecture { get; set; }

        public RequirementArchitecture RequirementArchitecture { get; set; }

        public string Language { get; set; }

        public InstallationBehavior InstallContext { get; set; }

        public string CmdArguments { get; set; }

        public string SilentUninstallArg { get; set; }

        public System.Collections.Generic.ICollection<string> ConflictingProcesses { get; set; }

        public string DocumentationURL { get; set; }

        public string Notes { get; set; }

        public string ArpDisplayNameMatch { get; set; }

        public string ArpVersionMatch { get; set; }

        public string MsiProductCode { get; set; }

        public string FolderPath { get; set; }

        public string PrimaryInstallerFile { get; set; }

        public string InformationURL { get; set; }

        public string PrivacyURL { get; set; }

        public string Developer { get; set; }

        public string IntuneNotes { get; set; }

        public string Owner { get; set; }

        public string IconUrl { get; set; }

        public System.Collections.Generic.ICollection<ApplicationFileDto> Files { get; set; }
    }

    public partial class ApplicationFileDto
    {
        /// <summary>
        /// The file's path relative to the application folder, with forward slashes.
        /// </summary>
        public string FileName { get; set; }

        public long FileSize { get; set; }

        public UpdateFileType FileType { get; set; }

        public string Sha1Hash { get; set; }

        public string Sha256Hash { get; set; }
    }

    public partial class HeartbeatModel
    {
    }
}
