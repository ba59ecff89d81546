/*
 * Wraps a paint command result as an IPcpResponse: the numeric result is cast to
 * PaintCommandResult, and the comma-separated data string is split into return parameters.
 */
using DRAVEVIO.Robotics.RobApi2.Paint;
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer.RW6
{
    class PCPResponse : IPcpResponse
    {
        private DRAVEVIO.Robotics.RobApi2.Paint.CommandResult _robApi2Res;

        public PCPResponse(CommandResult robApi2Res)
        {
            _robApi2Res = robApi2Res;
        }

        public PaintCommandResult Result => (PaintCommandResult)_robApi2Res.Result;

        public string[] ReturnParameters => _robApi2Res.Data.Split(new[] {','});
    }
}
