namespace BranoLia.Support
{
    // Sent by the server by name in the "errorCode" field of an error body.
    public enum ErrorCode
    {
        ApiVersionUpdated,
        ApiUserUpdated,
        SystemError,
        ResError,
        IncorrectUsernameOrPassword,
        UserLocked,
        ServerError,
        EC_1001_AUTHENTICATION_FAILED,
        EC_2001_USER_NOT_FOUND,
        EC_9999_UNKNOWN,
        NoInfo,
        NoValidation,
        BadParameter,
        AlreadyExistsIDError,
        NotAllowAuthOperationError,
        UnknownError,
        DuplicateUserInformation,
        NullUserOrPassword,
        Undefined,
        DuplicatedUuid,
        AlreadyUploaded
    }
}
