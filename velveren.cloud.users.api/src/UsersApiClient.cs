namespace velveren.cloud.users.api
{
#pragma warning disable // Disable all warnings

    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.5.0.0 (NJsonSchema v11.4.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial interface IUsersApiClient
    {
        /// <summary>
        /// Retrieves a list of access requests.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of access requests retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccessRequestModel>> GetAccessRequestsListAsync(string api_version);

        /// <summary>
        /// Retrieves a list of access requests.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of access requests retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<AccessRequestModel>> GetAccessRequestsListAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Approves a user's access request and send notification email to user. Mor information in Swagger [Error codes](API-errors) section.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request approved.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ApproveAccessAsync(string api_version, ApproveAccessModel body);

        /// <summary>
        /// Approves a user's access request and send notification email to user. Mor information in Swagger [Error codes](API-errors) section.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request approved.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ApproveAccessAsync(string api_version, ApproveAccessModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Creates a new user's access request and send a notification email to user. Mor information in Swagger [Error codes](API-errors) section.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request created.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RequestUserAccessAsync(System.Guid customerId, string api_version, AccessRequestDto body);

        /// <summary>
        /// Creates a new user's access request and send a notification email to user. Mor information in Swagger [Error codes](API-errors) section.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request created.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RequestUserAccessAsync(System.Guid customerId, string api_version, AccessRequestDto body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Rejects user's access request and send notification email to user. Mor information in Swagger [Error codes](API-errors) section.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request rejected.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RejectUserAccessAsync(string accessRequestId, string api_version, AccessRejectDto body);

        /// <summary>
        /// Rejects user's access request and send notification email to user. Mor information in Swagger [Error codes](API-errors) section.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request rejected.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RejectUserAccessAsync(string accessRequestId, string api_version, AccessRejectDto body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Deletes access request.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteAccessAsync(string accessRequestId, string api_version);

        /// <summary>
        /// Deletes access request.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access request deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteAccessAsync(string accessRequestId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by the admin portal. Notifies admins on a new access request
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Successful</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RenotifyAccessRequestAsync(System.Guid customerId, string api_version);

        /// <summary>
        /// To be used by the admin portal. Notifies admins on a new access request
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Successful</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RenotifyAccessRequestAsync(System.Guid customerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Solve the case when all customer admins decline their role (the last admin decline button does not work). It changes access request role and sends email to admins
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User access request has been updated successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AccessRequestChangeRoleAsync(string api_version, AccessRequestChangeRoleModel body);

        /// <summary>
        /// Solve the case when all customer admins decline their role (the last admin decline button does not work). It changes access request role and sends email to admins
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User access request has been updated successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AccessRequestChangeRoleAsync(string api_version, AccessRequestChangeRoleModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by Salesforce
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> InternalTokenAsync(System.Guid customerId, string api_version);

        /// <summary>
        /// To be used by Salesforce
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> InternalTokenAsync(System.Guid customerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets a list of new unsubscribe tokens for users with specified emails. Only support employees have access to this endpoint. Maximum of 20 emails can be processed in a single request.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation successfully completed.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, string>> GetUnsubscribeTokensAsync(string userEmails, string api_version);

        /// <summary>
        /// Gets a list of new unsubscribe tokens for users with specified emails. Only support employees have access to this endpoint. Maximum of 20 emails can be processed in a single request.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation successfully completed.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, string>> GetUnsubscribeTokensAsync(string userEmails, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via api-key
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> InternalServiceTokenDeprecatedAsync(string apiKey64, string api_version);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via api-key
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> InternalServiceTokenDeprecatedAsync(string apiKey64, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via customer-guid
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> InternalServiceTokenAsync(System.Guid customerId, string api_version);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via customer-guid
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> InternalServiceTokenAsync(System.Guid customerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via msp&amp;customer-id&amp;user-id. Authorization - customer selector role. Tech debt note: we need to set isWellknown correctly if we have any others rather then child Msp. The mechanism who does this does not exist, so could just stay false.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Child customer token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetChildMspCustomerTokenAsync(System.Guid childCustomerId, string api_version);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via msp&amp;customer-id&amp;user-id. Authorization - customer selector role. Tech debt note: we need to set isWellknown correctly if we have any others rather then child Msp. The mechanism who does this does not exist, so could just stay false.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Child customer token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetChildMspCustomerTokenAsync(System.Guid childCustomerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Returns test automation token
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetAutomationTestsAccessTokenAsync(string api_version);

        /// <summary>
        /// Returns test automation token
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetAutomationTestsAccessTokenAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Connect a publisher to the current customer tenant
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ConnectPublisherResponseModel> ConnectPublisherAsync(string api_version, ConnectPublisherModel body);

        /// <summary>
        /// Connect a publisher to the current customer tenant
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<ConnectPublisherResponseModel> ConnectPublisherAsync(string api_version, ConnectPublisherModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Revoke license for a publisher for the current customer
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RevokePublisherAsync(string connectionId, string api_version);

        /// <summary>
        /// Revoke license for a publisher for the current customer
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task RevokePublisherAsync(string connectionId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Create access token for a publisher
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPublisherAccessTokenResponseModel> PublisherTokenAsync(string api_version, GetPublisherAccessTokenRequestModel body);

        /// <summary>
        /// Create access token for a publisher
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access token</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetPublisherAccessTokenResponseModel> PublisherTokenAsync(string api_version, GetPublisherAccessTokenRequestModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets the roles of the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Roles retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RoleModel>> RolesAsync(string api_version);

        /// <summary>
        /// Gets the roles of the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Roles retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RoleModel>> RolesAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets the roles of the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Roles retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RoleModel>> Internal_RolesAsync(string api_version);

        /// <summary>
        /// Gets the roles of the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Roles retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RoleModel>> Internal_RolesAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Check if user has specified permissions. Only base roles are considered, groups are ignored.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of permissions for customer are returned</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<bool> Check_PermissionsAsync(string permissions, string api_version);

        /// <summary>
        /// Check if user has specified permissions. Only base roles are considered, groups are ignored.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of permissions for customer are returned</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<bool> Check_PermissionsAsync(string permissions, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Get paginated collection of Entra ID groups with its corresponding Cove roles.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Groups list retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupRoleDtoGroupsPaginationResponse> GetEntraGroupsRolesAsync(bool isActiveAssignment, string search, string nextPageToken, string api_version);

        /// <summary>
        /// Get paginated collection of Entra ID groups with its corresponding Cove roles.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Groups list retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupRoleDtoGroupsPaginationResponse> GetEntraGroupsRolesAsync(bool isActiveAssignment, string search, string nextPageToken, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Create new Entra ID &lt;-&gt; Cove Groups roles assignation
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Created successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CreateGroupRoleAsync(string api_version, System.Collections.Generic.IEnumerable<CreateGroupRoleRequest> body);

        /// <summary>
        /// Create new Entra ID &lt;-&gt; Cove Groups roles assignation
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Created successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task CreateGroupRoleAsync(string api_version, System.Collections.Generic.IEnumerable<CreateGroupRoleRequest> body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Get paginated collection of members from an Entra ID group
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Group members retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupMemberDtoGroupsPaginationResponse> GetGroupUsersAsync(string groupId, string nextPageToken, string api_version);

        /// <summary>
        /// Get paginated collection of members from an Entra ID group
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Group members retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupMemberDtoGroupsPaginationResponse> GetGroupUsersAsync(string groupId, string nextPageToken, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Update Cove roles in Entra ID group
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Update successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupRoleDto> ChangeGroupRoleAsync(string groupId, string api_version, System.Collections.Generic.IEnumerable<System.Guid> body);

        /// <summary>
        /// Update Cove roles in Entra ID group
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Update successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GroupRoleDto> ChangeGroupRoleAsync(string groupId, string api_version, System.Collections.Generic.IEnumerable<System.Guid> body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Delete Entra ID group from cove
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Deleted successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteGroupRoleAsync(string groupId, string api_version);

        /// <summary>
        /// Delete Entra ID group from cove
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Deleted successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteGroupRoleAsync(string groupId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Delete all Entra ID group from cove
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Deleted successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteAllGroupsAsync(string api_version);

        /// <summary>
        /// Delete all Entra ID group from cove
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Deleted successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteAllGroupsAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Returns list of emails of users who have administrator roles in customer tenant directly or through the group.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of emails of administrator users</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> GetAdminGroupsEmailsAsync(string api_version);

        /// <summary>
        /// Returns list of emails of users who have administrator roles in customer tenant directly or through the group.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of emails of administrator users</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<string>> GetAdminGroupsEmailsAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Checks the service is up and running. Anonymous call.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Container and version info</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HeartbeatModel> GetHeartbeatAsync(string api_version);

        /// <summary>
        /// Checks the service is up and running. Anonymous call.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Container and version info</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HeartbeatModel> GetHeartbeatAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Add terms and conditions version
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Terms updated</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddTermsVersionAsync(string api_version, FileParameter file, string version, TermType? termType);

        /// <summary>
        /// Add terms and conditions version
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Terms updated</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddTermsVersionAsync(string api_version, FileParameter file, string version, TermType? termType, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via ApiKey
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Customer credentials result</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetInternalCustomerTokenAsync(System.Guid customerId, string api_version);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via ApiKey
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Customer credentials result</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetInternalCustomerTokenAsync(System.Guid customerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets Impersonated user copy.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Impersonated user copy retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RoleModel>> GetImpersonatedMeAsync(string api_version);

        /// <summary>
        /// Gets Impersonated user copy.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Impersonated user copy retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<RoleModel>> GetImpersonatedMeAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets Scopes.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Scopes retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ScopeResponse>> GetAdminScopesAsync(string api_version);

        /// <summary>
        /// Gets Scopes.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Scopes retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ScopeResponse>> GetAdminScopesAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by application dashboard. Check if users list collection is empty for the list of customers
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Users for customers are returned or no content if none of users match the request.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, int>> GetUserCountAsync(string api_version, CountByCustomersRequestModel body);

        /// <summary>
        /// To be used by application dashboard. Check if users list collection is empty for the list of customers
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Users for customers are returned or no content if none of users match the request.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.IDictionary<string, int>> GetUserCountAsync(string api_version, CountByCustomersRequestModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Hard deletes user entries in the admin portal DB, admin portal B2C, apim B2C. Removes application build permissions (will fail if the user has application builds). Associated data (enabled clusters and invitations) is also removed. In case if the B2C user still exists (meaning it is a different method called) - call is not successfull.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User successfully deleted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task HardDeleteUserAsync(string userId, string api_version);

        /// <summary>
        /// Hard deletes user entries in the admin portal DB, admin portal B2C, apim B2C. Removes application build permissions (will fail if the user has application builds). Associated data (enabled clusters and invitations) is also removed. In case if the B2C user still exists (meaning it is a different method called) - call is not successfull.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User successfully deleted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task HardDeleteUserAsync(string userId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets publisher licenses for the customer
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation successfull</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PublisherConnection>> GetCustomerPublisherLicensesAsync(string connectionIds, string api_version);

        /// <summary>
        /// Gets publisher licenses for the customer
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation successfull</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<PublisherConnection>> GetCustomerPublisherLicensesAsync(string connectionIds, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Returns customers where user with specified email has specific role. Require userEmail and roleName</summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Users for customers are returned or no content if none of users match the request.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetCustomersWithUserInRoleModel> GetCustomersWithUserInRoleAsync(string api_version, UserInRoleExistsByCustomersRequestModel body);

        /// <summary>
        /// Returns customers where user with specified email has specific role. Require userEmail and roleName</summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Users for customers are returned or no content if none of users match the request.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GetCustomersWithUserInRoleModel> GetCustomersWithUserInRoleAsync(string api_version, UserInRoleExistsByCustomersRequestModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets all available invitations list in the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of invitations retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<InvitationModel>> GetInvitationsListAsync(string api_version);

        /// <summary>
        /// Gets all available invitations list in the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of invitations retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<InvitationModel>> GetInvitationsListAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Creates new customer's invitation for the user and send invitation email.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation created.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Invitation> InviteUserAsync(string api_version, CreateInvitationModel body);

        /// <summary>
        /// Creates new customer's invitation for the user and send invitation email.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation created.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Invitation> InviteUserAsync(string api_version, CreateInvitationModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Accepts invitation and receive access to customer portal.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation accepted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AcceptInvitationResultModel> AcceptInviteAsync(string api_version, AcceptInvitationModel body);

        /// <summary>
        /// Accepts invitation and receive access to customer portal.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation accepted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<AcceptInvitationResultModel> AcceptInviteAsync(string api_version, AcceptInvitationModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Deletes invitation from the user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteInvitationAsync(string invitationId, string api_version);

        /// <summary>
        /// Deletes invitation from the user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteInvitationAsync(string invitationId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Resends invitation email for the user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Email sent.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ResendInvitationAsync(string invitationId, string api_version);

        /// <summary>
        /// Resends invitation email for the user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Email sent.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ResendInvitationAsync(string invitationId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets invitation link invitation and receive access to customer portal.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation link was retrieved</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetInvitationLinkAsync(string invitationId, string api_version);

        /// <summary>
        /// Gets invitation link invitation and receive access to customer portal.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Invitation link was retrieved</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<string> GetInvitationLinkAsync(string invitationId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Obsolete. Gets customer DNS bind tenant information. Sets DNS as verified and sends email notification for admins.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Recovery tenant information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<TenantResponseDto> GetCustomerTenantAsync(System.Guid customerId, string api_version);

        /// <summary>
        /// Obsolete. Gets customer DNS bind tenant information. Sets DNS as verified and sends email notification for admins.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Recovery tenant information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<TenantResponseDto> GetCustomerTenantAsync(System.Guid customerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets customer recovery company tenant information. Sets DNS as verified and sends email notification for admins.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Recovery company information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RecoveryCompanyInfoDto> GetCustomerRecoveryInfoAsync(System.Guid customerId, string api_version);

        /// <summary>
        /// Gets customer recovery company tenant information. Sets DNS as verified and sends email notification for admins.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Recovery company information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<RecoveryCompanyInfoDto> GetCustomerRecoveryInfoAsync(System.Guid customerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Adds customer license to partner object.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation successfully completed.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ClaimOwnershipRequestAsync(System.Guid customerId, string api_version, ClaimOwnershipRequestModel body);

        /// <summary>
        /// Adds customer license to partner object.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation successfully completed.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ClaimOwnershipRequestAsync(System.Guid customerId, string api_version, ClaimOwnershipRequestModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets latest terms version
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Terms version returned</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetLatestTermsVersionAsync(string api_version);

        /// <summary>
        /// Gets latest terms version
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Terms version returned</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetLatestTermsVersionAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets latest terms version
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Terms version returned</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetLatestMspTermsVersionAsync(string api_version);

        /// <summary>
        /// Gets latest terms version
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Terms version returned</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task GetLatestMspTermsVersionAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Obsolete. Creates new user in the customer and send email for customer admins to activate new user. In case if the user is invited, accept the invitation.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User created</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task SignUpAsync(string api_version, CreateUserModel body);

        /// <summary>
        /// Obsolete. Creates new user in the customer and send email for customer admins to activate new user. In case if the user is invited, accept the invitation.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User created</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task SignUpAsync(string api_version, CreateUserModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Creates new user in the customer and send email for customer admins to activate new user. In case if the user is invited, accept the invitation.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User created</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SignUpV2Async(string api_version, CreateEditUserModel body);

        /// <summary>
        /// Creates new user in the customer and send email for customer admins to activate new user. In case if the user is invited, accept the invitation.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User created</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task SignUpV2Async(string api_version, CreateEditUserModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Obsolete. Checks is user exists in the current customer. If not - create a customer and assign SuperAdmin role within the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation result</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<CheckUserModel> CheckUserAsync(string api_version);

        /// <summary>
        /// Obsolete. Checks is user exists in the current customer. If not - create a customer and assign SuperAdmin role within the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation result</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        [System.Obsolete]
        System.Threading.Tasks.Task<CheckUserModel> CheckUserAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Checks is user exists in the customer. If not - create a customer and assign SuperAdmin role within customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation result</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CheckUserModel> CheckUserV2Async(string api_version);

        /// <summary>
        /// Checks is user exists in the customer. If not - create a customer and assign SuperAdmin role within customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Operation result</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CheckUserModel> CheckUserV2Async(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets access token information about current loged user. Save ClientIp into user profile. Preffered base method call use api/v3/user/checkUser
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access token information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MeModel> MeAsync(string api_version);

        /// <summary>
        /// Gets access token information about current loged user. Save ClientIp into user profile. Preffered base method call use api/v3/user/checkUser
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access token information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MeModel> MeAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Updates the customer's user information. For assigning/chaning role put all roles which selected and not selected in the request.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User updated</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateUserAsync(string api_version, CreateEditUserModel body);

        /// <summary>
        /// Updates the customer's user information. For assigning/chaning role put all roles which selected and not selected in the request.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User updated</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task UpdateUserAsync(string api_version, CreateEditUserModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets a list of users in the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of users retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserModel>> GetUsersListAsync(bool? directUsersOnly, string api_version);

        /// <summary>
        /// Gets a list of users in the customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of users retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserModel>> GetUsersListAsync(bool? directUsersOnly, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets a list of users information in the customer. Callable for customer users apps role.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of users retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserModelBase>> GetAllUsersInfoListAsync(string api_version);

        /// <summary>
        /// Gets a list of users information in the customer. Callable for customer users apps role.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of users retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserModelBase>> GetAllUsersInfoListAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Deletes the customer's user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserAsync(string userId, string api_version);

        /// <summary>
        /// Deletes the customer's user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>User deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserAsync(string userId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Changes user role
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Role changed</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ChangeRoleAsync(string api_version, ChangeRoleModel body);

        /// <summary>
        /// Changes user role
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Role changed</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task ChangeRoleAsync(string api_version, ChangeRoleModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Create a customer and assign SuperAdmin role to the current user. The customer created under the sponsor organization (MSP) of the current user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Customer created</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddCustomerAsync(string api_version, AddCustomerModel body);

        /// <summary>
        /// Create a customer and assign SuperAdmin role to the current user. The customer created under the sponsor organization (MSP) of the current user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Customer created</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AddCustomerAsync(string api_version, AddCustomerModel body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Create a customer and assign SuperAdmin role to the current user. The customer created under the sponsor organization (MSP) of the current user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Successful create.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CurrentCustomerV2ResponseDto> CreateCustomerAsync(string api_version, CreateCustomerDTO body);

        /// <summary>
        /// Create a customer and assign SuperAdmin role to the current user. The customer created under the sponsor organization (MSP) of the current user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Successful create.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CurrentCustomerV2ResponseDto> CreateCustomerAsync(string api_version, CreateCustomerDTO body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Deletes customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Customer deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCustomerAsync(string api_version);

        /// <summary>
        /// Deletes customer.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Customer deleted.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteCustomerAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Creates a customer, assigns SuperAdmin role, and applies an MSP invite to associate the customer with the sponsor organization. Sends notification email to user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Successful create.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CurrentCustomerV2ResponseDto> CreateCustomerWithMspInviteAsync(string api_version, CreateCustomerAndApplyMspInviteDto body);

        /// <summary>
        /// Creates a customer, assigns SuperAdmin role, and applies an MSP invite to associate the customer with the sponsor organization. Sends notification email to user.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Successful create.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<CurrentCustomerV2ResponseDto> CreateCustomerWithMspInviteAsync(string api_version, CreateCustomerAndApplyMspInviteDto body, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Accepts the latest terms version for the user
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Version accepted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AcceptTermsAsync(string api_version);

        /// <summary>
        /// Accepts the latest terms version for the user
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Version accepted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AcceptTermsAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Accepts the latest terms version for the user for msp website
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Version accepted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AcceptMspTermsAsync(string api_version);

        /// <summary>
        /// Accepts the latest terms version for the user for msp website
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Version accepted</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task AcceptMspTermsAsync(string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via AAD token of the provider tenant. Requires customerId parameter in the request body.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access token information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MeModel> MeByAADTokenAsync(System.Guid customerId, string api_version);

        /// <summary>
        /// To be used by third party apps (Slack, Teams and maybe others). Authentication - via AAD token of the provider tenant. Requires customerId parameter in the request body.
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>Access token information retrieved successfully.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<MeModel> MeByAADTokenAsync(System.Guid customerId, string api_version, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Gets active users in the customer
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of users</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserModel>> GetActiveUsersAsync(string api_version);

        /// <summary>
        /// Gets active users in the customer
        /// </summary>
        /// <param name="api_version">Requested API version</param>
        /// <returns>List of users</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserModel>> GetActiveUsersAsync(string api_version, System.Threading.CancellationToken cancellationToken);
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.5.0.0 (NJsonSchema v11.4.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum TermType
    {
        _0 = 0,
        _1 = 1,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.5.0.0 (NJsonSchema v11.4.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum RSASignaturePaddingMode
    {
        _0 = 0,
        _1 = 1,
    }
}

namespace velveren.cloud.users.api
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    /// <summary>
    /// The users API's routes, relative to the client's BaseUrl. UsersApiClient calls them and the
    /// cloud server in stubs/VelverenCloud serves them.
    /// </summary>
    public static class UsersRoutes
    {
        /// <summary>GET with the api-version query parameter: the customer's token as a JSON string.</summary>
        public const string InternalToken = "api/users/customers/{customerId}/internal-token";
    }

    /// <summary>
    /// Calls the users API at BaseUrl over the HttpClient it is given, whose default headers go
    /// with every request. Only InternalTokenAsync has a caller in this program; the other members
    /// throw NotImplementedException.
    /// </summary>
    public partial class UsersApiClient : IUsersApiClient
    {
        private readonly HttpClient _httpClient;

        public UsersApiClient(string baseUrl, HttpClient httpClient)
        {
            BaseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public string BaseUrl { get; set; }

        public Task<string> InternalTokenAsync(Guid customerId, string api_version)
        {
            return InternalTokenAsync(customerId, api_version, CancellationToken.None);
        }

        /// <summary>
        /// A response outside 2xx throws HttpRequestException with its status.
        /// </summary>
        public async Task<string> InternalTokenAsync(Guid customerId, string api_version, CancellationToken cancellationToken)
        {
            var url = BaseUrl.TrimEnd('/') + "/" + UsersRoutes.InternalToken.Replace("{customerId}", customerId.ToString())
                + "?api-version=" + Uri.EscapeDataString(api_version ?? "");
            using (var response = await _httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
            }
        }

        public Task<ICollection<AccessRequestModel>> GetAccessRequestsListAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<AccessRequestModel>> GetAccessRequestsListAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task ApproveAccessAsync(string api_version, ApproveAccessModel body) => throw new NotImplementedException();
        public Task ApproveAccessAsync(string api_version, ApproveAccessModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task RequestUserAccessAsync(Guid customerId, string api_version, AccessRequestDto body) => throw new NotImplementedException();
        public Task RequestUserAccessAsync(Guid customerId, string api_version, AccessRequestDto body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task RejectUserAccessAsync(string accessRequestId, string api_version, AccessRejectDto body) => throw new NotImplementedException();
        public Task RejectUserAccessAsync(string accessRequestId, string api_version, AccessRejectDto body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task DeleteAccessAsync(string accessRequestId, string api_version) => throw new NotImplementedException();
        public Task DeleteAccessAsync(string accessRequestId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task RenotifyAccessRequestAsync(Guid customerId, string api_version) => throw new NotImplementedException();
        public Task RenotifyAccessRequestAsync(Guid customerId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task AccessRequestChangeRoleAsync(string api_version, AccessRequestChangeRoleModel body) => throw new NotImplementedException();
        public Task AccessRequestChangeRoleAsync(string api_version, AccessRequestChangeRoleModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<IDictionary<string, string>> GetUnsubscribeTokensAsync(string userEmails, string api_version) => throw new NotImplementedException();
        public Task<IDictionary<string, string>> GetUnsubscribeTokensAsync(string userEmails, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<string> InternalServiceTokenDeprecatedAsync(string apiKey64, string api_version) => throw new NotImplementedException();
        public Task<string> InternalServiceTokenDeprecatedAsync(string apiKey64, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<string> InternalServiceTokenAsync(Guid customerId, string api_version) => throw new NotImplementedException();
        public Task<string> InternalServiceTokenAsync(Guid customerId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<string> GetChildMspCustomerTokenAsync(Guid childCustomerId, string api_version) => throw new NotImplementedException();
        public Task<string> GetChildMspCustomerTokenAsync(Guid childCustomerId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<string> GetAutomationTestsAccessTokenAsync(string api_version) => throw new NotImplementedException();
        public Task<string> GetAutomationTestsAccessTokenAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ConnectPublisherResponseModel> ConnectPublisherAsync(string api_version, ConnectPublisherModel body) => throw new NotImplementedException();
        public Task<ConnectPublisherResponseModel> ConnectPublisherAsync(string api_version, ConnectPublisherModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task RevokePublisherAsync(string connectionId, string api_version) => throw new NotImplementedException();
        public Task RevokePublisherAsync(string connectionId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<GetPublisherAccessTokenResponseModel> PublisherTokenAsync(string api_version, GetPublisherAccessTokenRequestModel body) => throw new NotImplementedException();
        public Task<GetPublisherAccessTokenResponseModel> PublisherTokenAsync(string api_version, GetPublisherAccessTokenRequestModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<RoleModel>> RolesAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<RoleModel>> RolesAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<RoleModel>> Internal_RolesAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<RoleModel>> Internal_RolesAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<bool> Check_PermissionsAsync(string permissions, string api_version) => throw new NotImplementedException();
        public Task<bool> Check_PermissionsAsync(string permissions, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<GroupRoleDtoGroupsPaginationResponse> GetEntraGroupsRolesAsync(bool isActiveAssignment, string search, string nextPageToken, string api_version) => throw new NotImplementedException();
        public Task<GroupRoleDtoGroupsPaginationResponse> GetEntraGroupsRolesAsync(bool isActiveAssignment, string search, string nextPageToken, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task CreateGroupRoleAsync(string api_version, IEnumerable<CreateGroupRoleRequest> body) => throw new NotImplementedException();
        public Task CreateGroupRoleAsync(string api_version, IEnumerable<CreateGroupRoleRequest> body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<GroupMemberDtoGroupsPaginationResponse> GetGroupUsersAsync(string groupId, string nextPageToken, string api_version) => throw new NotImplementedException();
        public Task<GroupMemberDtoGroupsPaginationResponse> GetGroupUsersAsync(string groupId, string nextPageToken, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<GroupRoleDto> ChangeGroupRoleAsync(string groupId, string api_version, IEnumerable<Guid> body) => throw new NotImplementedException();
        public Task<GroupRoleDto> ChangeGroupRoleAsync(string groupId, string api_version, IEnumerable<Guid> body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task DeleteGroupRoleAsync(string groupId, string api_version) => throw new NotImplementedException();
        public Task DeleteGroupRoleAsync(string groupId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task DeleteAllGroupsAsync(string api_version) => throw new NotImplementedException();
        public Task DeleteAllGroupsAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<string>> GetAdminGroupsEmailsAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<string>> GetAdminGroupsEmailsAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<HeartbeatModel> GetHeartbeatAsync(string api_version) => throw new NotImplementedException();
        public Task<HeartbeatModel> GetHeartbeatAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task AddTermsVersionAsync(string api_version, FileParameter file, string version, TermType? termType) => throw new NotImplementedException();
        public Task AddTermsVersionAsync(string api_version, FileParameter file, string version, TermType? termType, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<string> GetInternalCustomerTokenAsync(Guid customerId, string api_version) => throw new NotImplementedException();
        public Task<string> GetInternalCustomerTokenAsync(Guid customerId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<RoleModel>> GetImpersonatedMeAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<RoleModel>> GetImpersonatedMeAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<ScopeResponse>> GetAdminScopesAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<ScopeResponse>> GetAdminScopesAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<IDictionary<string, int>> GetUserCountAsync(string api_version, CountByCustomersRequestModel body) => throw new NotImplementedException();
        public Task<IDictionary<string, int>> GetUserCountAsync(string api_version, CountByCustomersRequestModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task HardDeleteUserAsync(string userId, string api_version) => throw new NotImplementedException();
        public Task HardDeleteUserAsync(string userId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<PublisherConnection>> GetCustomerPublisherLicensesAsync(string connectionIds, string api_version) => throw new NotImplementedException();
        public Task<ICollection<PublisherConnection>> GetCustomerPublisherLicensesAsync(string connectionIds, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<GetCustomersWithUserInRoleModel> GetCustomersWithUserInRoleAsync(string api_version, UserInRoleExistsByCustomersRequestModel body) => throw new NotImplementedException();
        public Task<GetCustomersWithUserInRoleModel> GetCustomersWithUserInRoleAsync(string api_version, UserInRoleExistsByCustomersRequestModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<InvitationModel>> GetInvitationsListAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<InvitationModel>> GetInvitationsListAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<Invitation> InviteUserAsync(string api_version, CreateInvitationModel body) => throw new NotImplementedException();
        public Task<Invitation> InviteUserAsync(string api_version, CreateInvitationModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<AcceptInvitationResultModel> AcceptInviteAsync(string api_version, AcceptInvitationModel body) => throw new NotImplementedException();
        public Task<AcceptInvitationResultModel> AcceptInviteAsync(string api_version, AcceptInvitationModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task DeleteInvitationAsync(string invitationId, string api_version) => throw new NotImplementedException();
        public Task DeleteInvitationAsync(string invitationId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task ResendInvitationAsync(string invitationId, string api_version) => throw new NotImplementedException();
        public Task ResendInvitationAsync(string invitationId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<string> GetInvitationLinkAsync(string invitationId, string api_version) => throw new NotImplementedException();
        public Task<string> GetInvitationLinkAsync(string invitationId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<TenantResponseDto> GetCustomerTenantAsync(Guid customerId, string api_version) => throw new NotImplementedException();
        public Task<TenantResponseDto> GetCustomerTenantAsync(Guid customerId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<RecoveryCompanyInfoDto> GetCustomerRecoveryInfoAsync(Guid customerId, string api_version) => throw new NotImplementedException();
        public Task<RecoveryCompanyInfoDto> GetCustomerRecoveryInfoAsync(Guid customerId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task ClaimOwnershipRequestAsync(Guid customerId, string api_version, ClaimOwnershipRequestModel body) => throw new NotImplementedException();
        public Task ClaimOwnershipRequestAsync(Guid customerId, string api_version, ClaimOwnershipRequestModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task GetLatestTermsVersionAsync(string api_version) => throw new NotImplementedException();
        public Task GetLatestTermsVersionAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task GetLatestMspTermsVersionAsync(string api_version) => throw new NotImplementedException();
        public Task GetLatestMspTermsVersionAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task SignUpAsync(string api_version, CreateUserModel body) => throw new NotImplementedException();
        public Task SignUpAsync(string api_version, CreateUserModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task SignUpV2Async(string api_version, CreateEditUserModel body) => throw new NotImplementedException();
        public Task SignUpV2Async(string api_version, CreateEditUserModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<CheckUserModel> CheckUserAsync(string api_version) => throw new NotImplementedException();
        public Task<CheckUserModel> CheckUserAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<CheckUserModel> CheckUserV2Async(string api_version) => throw new NotImplementedException();
        public Task<CheckUserModel> CheckUserV2Async(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<MeModel> MeAsync(string api_version) => throw new NotImplementedException();
        public Task<MeModel> MeAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task UpdateUserAsync(string api_version, CreateEditUserModel body) => throw new NotImplementedException();
        public Task UpdateUserAsync(string api_version, CreateEditUserModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<UserModel>> GetUsersListAsync(bool? directUsersOnly, string api_version) => throw new NotImplementedException();
        public Task<ICollection<UserModel>> GetUsersListAsync(bool? directUsersOnly, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<UserModelBase>> GetAllUsersInfoListAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<UserModelBase>> GetAllUsersInfoListAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task DeleteUserAsync(string userId, string api_version) => throw new NotImplementedException();
        public Task DeleteUserAsync(string userId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task ChangeRoleAsync(string api_version, ChangeRoleModel body) => throw new NotImplementedException();
        public Task ChangeRoleAsync(string api_version, ChangeRoleModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task AddCustomerAsync(string api_version, AddCustomerModel body) => throw new NotImplementedException();
        public Task AddCustomerAsync(string api_version, AddCustomerModel body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<CurrentCustomerV2ResponseDto> CreateCustomerAsync(string api_version, CreateCustomerDTO body) => throw new NotImplementedException();
        public Task<CurrentCustomerV2ResponseDto> CreateCustomerAsync(string api_version, CreateCustomerDTO body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task DeleteCustomerAsync(string api_version) => throw new NotImplementedException();
        public Task DeleteCustomerAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<CurrentCustomerV2ResponseDto> CreateCustomerWithMspInviteAsync(string api_version, CreateCustomerAndApplyMspInviteDto body) => throw new NotImplementedException();
        public Task<CurrentCustomerV2ResponseDto> CreateCustomerWithMspInviteAsync(string api_version, CreateCustomerAndApplyMspInviteDto body, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task AcceptTermsAsync(string api_version) => throw new NotImplementedException();
        public Task AcceptTermsAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task AcceptMspTermsAsync(string api_version) => throw new NotImplementedException();
        public Task AcceptMspTermsAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<MeModel> MeByAADTokenAsync(Guid customerId, string api_version) => throw new NotImplementedException();
        public Task<MeModel> MeByAADTokenAsync(Guid customerId, string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
        public Task<ICollection<UserModel>> GetActiveUsersAsync(string api_version) => throw new NotImplementedException();
        public Task<ICollection<UserModel>> GetActiveUsersAsync(string api_version, CancellationToken cancellationToken) => throw new NotImplementedException();
    }

    // The types the interface names; nothing in this program reads them.
    public partial class AcceptInvitationModel { }
    public partial class AcceptInvitationResultModel { }
    public partial class AccessRejectDto { }
    public partial class AccessRequestChangeRoleModel { }
    public partial class AccessRequestDto { }
    public partial class AccessRequestModel { }
    public partial class AddCustomerModel { }
    public partial class ApproveAccessModel { }
    public partial class ChangeRoleModel { }
    public partial class CheckUserModel { }
    public partial class ClaimOwnershipRequestModel { }
    public partial class ConnectPublisherModel { }
    public partial class ConnectPublisherResponseModel { }
    public partial class CountByCustomersRequestModel { }
    public partial class CreateCustomerAndApplyMspInviteDto { }
    public partial class CreateCustomerDTO { }
    public partial class CreateEditUserModel { }
    public partial class CreateGroupRoleRequest { }
    public partial class CreateInvitationModel { }
    public partial class CreateUserModel { }
    public partial class CurrentCustomerV2ResponseDto { }
    public partial class FileParameter { }
    public partial class GetCustomersWithUserInRoleModel { }
    public partial class GetPublisherAccessTokenRequestModel { }
    public partial class GetPublisherAccessTokenResponseModel { }
    public partial class GroupMemberDtoGroupsPaginationResponse { }
    public partial class GroupRoleDto { }
    public partial class GroupRoleDtoGroupsPaginationResponse { }
    public partial class HeartbeatModel { }
    public partial class Invitation { }
    public partial class InvitationModel { }
    public partial class MeModel { }
    public partial class PublisherConnection { }
    public partial class RecoveryCompanyInfoDto { }
    public partial class RoleModel { }
    public partial class ScopeResponse { }
    public partial class TenantResponseDto { }
    public partial class UserInRoleExistsByCustomersRequestModel { }
    public partial class UserModel { }
    public partial class UserModelBase { }
}
