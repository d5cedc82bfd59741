/*
 * Holds two CAM settings, a compile type and a point count, in int fields that are serialized
 * under the names given in their attributes and copied on duplication; the properties wrap these
 * fields.
 */
using System;
using System.Windows.Forms;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{93A11FEF-B03D-42c0-9D96-0FA7E7E17D3F}"), StorageVersion("3.3.0.0")]
    public class CAMProperty : GenericObject2, ICAMProperty2
    {
        #region members

        /// <summary>
        /// The enum is stored as its int value, so the saved data holds a number rather than a
        /// name.
        /// </summary>
        [DefaultSerialization("CompileType")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Copy)]
        protected int _CompileType = (int) CAMCompileType.LINEAR_INTERPOLATION;
        /// <summary>
        /// Serialized as "NumberElements" and defaults to 256 points.
        /// </summary>
        [DefaultSerialization("NumberElements")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Copy)]
        protected int _Points = 256;

        #endregion

        /// <summary>
        /// Reads the TypeGuid attribute on this class through reflection on every access.
        /// </summary>
        static public Guid Guid { get {return ((TypeGuidAttribute) typeof(CAMProperty).GetCustomAttributes(typeof(TypeGuidAttribute), false)[0]).Guid; } }

        /// <summary>
        /// Casts between the enum and the stored int in both directions.
        /// </summary>
        public CAMCompileType CompileType {get => (CAMCompileType) _CompileType; set => _CompileType = (int) value; }
        public int Points { get => _Points; set => _Points = value; }
    }
}
