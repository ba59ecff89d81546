namespace DRAVEVIO.Robotics.RobotStudioPaint.UI
{
    /// <summary>
    /// Whene we open the UC,we can dicide whether we want to re-usable the control,that's the meaning we using this property.
    /// </summary>
    public enum eUCShowButtonType
    {
        /// <summary>
        /// ShowAll is 0, so default(eUCShowButtonType) yields ShowAll.
        /// </summary>
        ShowAll = 0,
        HideAll,
        ShowApply,
        ShowApplyCancelOnly
    }
}
