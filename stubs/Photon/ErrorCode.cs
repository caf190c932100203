// Stand-in for PUN classic's ErrorCode: the codes of a failed room operation (first item of codeAndMsg).
public static class ErrorCode
{
    public const short GameFull = 32765;
    public const short GameClosed = 32764;
    public const short NoRandomMatchFound = 32760;
    public const short GameDoesNotExist = 32758;
    public const short JoinFailedFoundActiveJoiner = 32746;
    public const short GameIdAlreadyExists = 32766;
}
