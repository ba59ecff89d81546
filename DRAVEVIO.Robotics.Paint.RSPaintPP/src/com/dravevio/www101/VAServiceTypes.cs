/*
 * Declares the message types and asynchronous completion events of the virtual applicator web
 * service proxy. Each Completed delegate receives its own event args class, which derives from
 * AsyncCompletedEventArgs, so handlers read Error, Cancelled and UserState from the base. The args
 * constructors are internal, so only code in this assembly can create these arguments and raise
 * the events.
 */
using System;
using System.ComponentModel;

namespace DRAVEVIO.Robotics.Paint.RSPaintPP.com.dravevio.www101
{
    // Data types and completion events of the virtual applicator web service proxy (VAService).
    public class AdditionParamType { }
    public class PaintType { }
    public class PitchType { }
    public class TCPSpeedType { }
    public class ThicknessType { }
    public class ProcessParameters { }
    public class SprayPatternData { }

    /// <summary>
    /// Each delegate below pairs with the event args class of the same operation name.
    /// </summary>
    public delegate void GenerateSprayPatternCompletedEventHandler(object sender, GenerateSprayPatternCompletedEventArgs e);
    public delegate void VerifyLicenseKeyCompletedEventHandler(object sender, VerifyLicenseKeyCompletedEventArgs e);
    public delegate void GetApplicatorsCompletedEventHandler(object sender, GetApplicatorsCompletedEventArgs e);
    public delegate void GetPaintGroupsCompletedEventHandler(object sender, GetPaintGroupsCompletedEventArgs e);
    public delegate void GenerateProcessParametersCompletedEventHandler(object sender, GenerateProcessParametersCompletedEventArgs e);

    public class GenerateSprayPatternCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Passes the exception, cancellation flag and the caller's user state to
        /// AsyncCompletedEventArgs, which exposes them as Error, Cancelled and UserState.
        /// </summary>
        internal GenerateSprayPatternCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class VerifyLicenseKeyCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal VerifyLicenseKeyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetApplicatorsCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetApplicatorsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetPaintGroupsCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GetPaintGroupsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GenerateProcessParametersCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal GenerateProcessParametersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
