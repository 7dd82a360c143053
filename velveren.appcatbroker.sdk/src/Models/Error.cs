/*
 * Builds failure descriptions only through static factories, because the constructor is private.
 * Each factory sets the category, and all but the business factory also set a fixed code string.
 * Only network and unexpected errors can carry the exception behind them.
 */
namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Describes why an operation failed: its category, a code, a message and the exception behind it, if any.
/// </summary>
public sealed class Error
{
    private Error(ErrorType errorType, string code, string message, Exception? exception = null)
    {
        ErrorType = errorType;
        Code = code;
        Message = message;
        Exception = exception;
    }

    public ErrorType ErrorType { get; }

    public string Code { get; }

    public string Message { get; }

    public Exception? Exception { get; }

    public static Error ValidationError(string message) => new(ErrorType.Validation, "VALIDATION_ERROR", message);

    public static Error AuthenticationError(string message) => new(ErrorType.Authentication, "AUTHENTICATION_ERROR", message);

    public static Error AuthorizationError(string message) => new(ErrorType.Authorization, "AUTHORIZATION_ERROR", message);

    public static Error NetworkError(string message, Exception? exception = null) => new(ErrorType.Network, "NETWORK_ERROR", message, exception);

    /// <summary>
    /// Business errors take their code from the caller, so it need not match any of the fixed codes
    /// the other factories use.
    /// </summary>
    public static Error BusinessError(string code, string message) => new(ErrorType.Business, code, message);

    public static Error UnexpectedError(string message, Exception? exception = null) => new(ErrorType.Unexpected, "UNEXPECTED_ERROR", message, exception);
}
