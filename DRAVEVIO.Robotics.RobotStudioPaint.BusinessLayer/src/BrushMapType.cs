namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    /// <summary>
    /// Specifies how a row in a brush map table should be evaluated
    /// </summary>
    public enum BrushMapType
    {
        /// <summary>
        /// Unspecified map type. This means the row should be ignored
        /// during evaluations of brush tables
        /// </summary>
        None,

        /// <summary>
        /// Specifies the material number of the brush table as
        /// specified LUT on the PLC
        /// </summary>
        Material,

        /// <summary>
        /// Specifies the program number of the brush table as
        /// sepcified on the Paint Mixxer
        /// </summary>
        Program,
        
        /// <summary>
        /// Specifies the options of the brush table as
        /// sepcified on the Paint Mixxer
        /// </summary>
        Option,
        
        /// <summary>
        /// Specifies a combined Program and Material number of the brush table
        /// </summary>
        AdvProgMtrl,

        /// <summary>
        /// Specifies a combined Program and Option number of the brush table
        /// </summary>
        AdvProgOption,
        
        /// <summary>
        /// Specifies a combined Material and Options number of the brush table
        /// </summary>
        AdvMtrlOption
    }
}
