/*
 * Holds a tag name and a TagType that can each be assigned only once: each setter records that it
 * ran and throws NotSupportedException on a second assignment, even with the same value. The one-
 * and two-argument constructors use up both assignments, while the parameterless one leaves one
 * set of each for later.
 */
using System;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
    public class TagMetadata
    {
        private string _tagName;
        private TagType _type;
        private bool _tagNameSet;
        private bool _typeSet;

        public TagMetadata()
        {}

        /// <summary>
        /// Type is fixed to Unknown here, so assigning Type afterwards throws.
        /// </summary>
        public TagMetadata(string tagName) : this(tagName, TagType.Unknown)
        {}

        public TagMetadata(string tagName, TagType type)
        {
            TagName = tagName;
            Type = type;
        }

        public TagType Type
        {
            get
            {
                return _type;
            }
            set
            {
                // The flag, not the value, guards the setter, so assigning Unknown still counts as
                // the one allowed set.
                if (_typeSet)
                {
                    throw new NotSupportedException("Not allowed to set Type more than once");
                }
                _type = value;
                _typeSet = true;
            }
        }

        public string TagName
        {
            get
            {
                return _tagName;
            }
            set
            {
                if (_tagNameSet)
                {
                    throw new NotSupportedException("Not allowed to set Type more than once");
                }
                _tagName = value;
                _tagNameSet = true;
            }
        }
    }
}
