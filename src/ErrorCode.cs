using System;

/// <summary>
/// Types of errors that will occur when calling the API Manager
/// </summary>
public enum ErrorCode
{
	None = 0,
	Deserialize = 1,
	Exception = 2,
	Communication = 3,
	OutOfSync = 4,
    UnknownError = 5,
    API = 6,
	/// <summary>
	/// From here values continue implicitly: DataModelUpdateRequired is 7 and LCDTokenExpired is
	/// 21.
	/// </summary>
	DataModelUpdateRequired,
	BinaryUpdateRequired,
	SessionExpired,
	Maintenance,
	Flood,
	Profanity,
	IncorrectName,
	IncorrectNameLength,
	Facebook,
	OutOfEventUseItem,
	OutOfEventChallengeComplete,
	Banned,
	DuplicateSession,
    LCD,
    LCDTokenExpired
}
