/// <summary>
/// Facebook enums for gender, request actions, HTTP methods, request state, permission status and
/// profile image size. Gender starts at 1, so 0 names nothing.
/// </summary>
public enum FB_Gender {
	Male = 1,
	Female = 2
}

public enum FB_RequestActionType {
	Send = 0,
	AskFor,
	Turn,
	Undefined
}

public enum FB_HttpMethod {
	GET = 0,
	POST,
	DELETE
}


public enum FB_AppRequestState {
	Pending = 0,
	Deleted
}

public enum FB_PermissionStatus {
	Granted = 0,
	Declined
}

public enum FB_ProfileImageSize {
	large = 0,
	normal,
	small,
	square
}
