/*
 * Drives the command service through SendOperation with PaintData requests, and checks each result
 * code and message against the state of the user authorisation manager. xUnit builds a new
 * instance for each test, so the constructor calls Init on the shared UASManager singleton before
 * every test. Tests that share that singleton belong to the UAS collection.
 */
using DRAVEVIO.Robotics.RobotStudioPaint.CmdService;
using DRAVEVIO.Robotics.RobotStudioPaint.UAS;
using Xunit;

[Collection("UAS")]
public class P005CmdServiceTests
{
    readonly CmdControlService service = new CmdControlService();

    public P005CmdServiceTests()
    {
        UASManager.Instance.Init();
    }

    /// <summary>
    /// Casts the operation to its number; fields a command does not use stay null.
    /// </summary>
    CmdControlServiceResult Send(PaintOperationEnum operation, string user = null, string password = null, string remoteUser = null) =>
        service.SendOperation(new PaintData { Operation = (int)operation, User = user, Password = password, RemoteUser = remoteUser });

    [Fact]
    public void ServiceIsReadyAndLogsAUserInWithTheRightPasswordOnly()
    {
        Assert.True(service.ReadyForCommand());
        var wrong = Send(PaintOperationEnum.LoginUser, "Operator", "nope", "Remote1");
        Assert.Equal((int)PaintResult.RequestedActionFailedOperationFailed, wrong.Result);
        Assert.Contains("Could not login user: Operator", wrong.Message);
        // A failed login leaves no current user.
        Assert.Null(UASManager.Instance.Model.CurrentUser);

        var right = Send(PaintOperationEnum.LoginUser, "Operator", "operator", "Remote1");
        Assert.Equal((int)PaintResult.RequestedActionPerformed, right.Result);
        Assert.Equal("Remote1", UASManager.Instance.Model.CurrentUser.RemoteUser);
        // A login that carries a remote user makes the process report that it was started from
        // remote.
        Assert.True(CmdControlServiceProcess.WasRobotStudioStartedFromRemote());
    }

    [Fact]
    public void RemoteUserChangesOnlyForALoggedInUser()
    {
        Send(PaintOperationEnum.LoginUser, "Admin", "admin", "Remote1");
        var changed = Send(PaintOperationEnum.ChangeRemoteUser, remoteUser: "Remote2");
        // A change succeeds with code 0 and stores the new remote user on the logged-in user.
        Assert.Equal(0, changed.Result);
        Assert.Contains("Remote user has been changed to Remote2", changed.Message);
        Assert.Equal("Remote2", UASManager.Instance.Model.CurrentUser.RemoteUser);
        // Without a remote user the change fails with −2, even while logged in.
        Assert.Equal(-2, Send(PaintOperationEnum.ChangeRemoteUser).Result);

        Assert.Contains("Admin has been logged out", Send(PaintOperationEnum.LogoutUser).Message);
        Assert.Contains("No user is loged in", Send(PaintOperationEnum.ChangeRemoteUser, remoteUser: "Remote3").Message);
        // With authorisation off, the message reports that instead of the missing user, and the
        // code is still −2.
        UASManager.Instance.Model.UASEnabled = false;
        var noUser = Send(PaintOperationEnum.ChangeRemoteUser, remoteUser: "Remote3");
        Assert.Equal(-2, noUser.Result);
        Assert.Contains("UAS is not enabled", noUser.Message);
        // An operation number the service does not know gets the failure code and a message naming
        // the number.
        var unsupported = Send((PaintOperationEnum)42);
        Assert.Equal((int)PaintResult.RequestedActionFailedOperationFailed, unsupported.Result);
        Assert.Contains("Command: 42 is not supported", unsupported.Message);
    }

    [Fact]
    public void ShippedAuthorisationIsOnSoNothingRunsWithoutAUserAndFunctionsFollowTheUser()
    {
        // Init leaves authorisation on, so commands are refused with −1 until a user logs in.
        Assert.True(UASManager.Instance.Model.UASEnabled);
        var refused = Send(PaintOperationEnum.TopmostSetTrue);
        Assert.Equal(-1, refused.Result);
        Assert.Contains("No user is loged in", refused.Message);
        Assert.False(UASManager.Instance.IsAuthorised("Rbn_Reachability_ID"));

        Send(PaintOperationEnum.LoginUser, "Operator", "operator", "Remote1");
        Assert.True(UASManager.Instance.IsAuthorised("Rbn_Reachability_ID"));
        // Operator lacks the target-modify function: it is left out of the user's list and kept
        // among the hidden features.
        Assert.False(UASManager.Instance.IsAuthorised("Rbn_Target_Modify_ID"));
        Assert.Null(UASManager.Instance.GetFunctionListForUser().FindFunctionByID("Rbn_Target_Modify_ID"));
        Assert.Contains(UASManager.Instance.HiddenFeatures, f => f.Id == "Rbn_Target_Modify_ID");
        // Neither licence is valid in this host.
        Assert.False(UASManager.Instance.RobotStudioLicenseValid || UASManager.Instance.PaintingLicenseValid);
    }
}
