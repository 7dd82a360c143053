namespace velveren.appcatbroker.sdk.Models;

/// <summary>
/// Outcome of an operation that returns no value: either success or an <see cref="Models.Error"/>.
/// </summary>
public class Result
{
    protected Result(bool isSuccess, Error error)
    {
        IsSuccess = isSuccess;
        Error = error;
    }

    public bool IsSuccess { get; }

    public bool IsFailure => !IsSuccess;

    /// <summary>
    /// The error of a failed result; null on success.
    /// </summary>
    public Error Error { get; }

    public static Result Success() => new(true, null!);

    public static Result Failure(Error error) => new(false, error ?? throw new ArgumentNullException(nameof(error)));
}

/// <summary>
/// Outcome of an operation that returns a value on success and an <see cref="Models.Error"/> on failure.
/// </summary>
public class Result<T> : Result
{
    private Result(bool isSuccess, T value, Error error) : base(isSuccess, error)
    {
        Value = value;
    }

    /// <summary>
    /// The value of a successful result; default on failure.
    /// </summary>
    public T Value { get; }

    public static Result<T> Success(T value) => new(true, value, null!);

    public static new Result<T> Failure(Error error) => new(false, default!, error ?? throw new ArgumentNullException(nameof(error)));

    /// <summary>
    /// Runs the action with the value when successful and returns this result unchanged.
    /// </summary>
    public Result<T> OnSuccess(Action<T> action)
    {
        if (IsSuccess)
        {
            action(Value);
        }

        return this;
    }

    /// <summary>
    /// Runs the action with the error when failed and returns this result unchanged.
    /// </summary>
    public Result<T> OnFailure(Action<Error> action)
    {
        if (IsFailure)
        {
            action(Error);
        }

        return this;
    }

    public TOut Match<TOut>(Func<T, TOut> onSuccess, Func<Error, TOut> onFailure)
        => IsSuccess ? onSuccess(Value) : onFailure(Error);

    /// <summary>
    /// Chains the next step on success; a failure is passed on without running it.
    /// </summary>
    public async Task<Result<TOut>> BindAsync<TOut>(Func<T, Task<Result<TOut>>> next)
        => IsSuccess ? await next(Value) : Result<TOut>.Failure(Error);
}
