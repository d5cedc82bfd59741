/*
 * Holds an editable cam profile (a master and slave area, points ordered by X, one segment between
 * each pair of neighbouring points, tappet tracks and continuity settings) and turns it into IEC
 * declarations for the build. The editing methods InsertPoint, ModifyPoint, ModifySegment,
 * DeleteObject, CheckDimension and CheckPeriod keep the two lists paired, with segment i running
 * from point i to point i+1, and they re-link segments after each change. Evaluation finds the
 * first segment that contains a master position and asks it for position, velocity, acceleration
 * or jerk. GetLanguageModel writes the XML language model from GetDeclarationSnippet and
 * GetImplementationSnippet, which pick their output by compiler version and refresh the continuity
 * warnings. MetaObject must be set before the language model or Name is requested.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.SoftMotion;
using _3S.ElreVia.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// Implements the cam data interfaces, the language model provider used by the build, and
    /// refactoring support; one static segment manager is shared by all instances.
    /// </summary>
    [TypeGuid("{FEA841A8-CB28-421c-8D22-C7226C528B66}")]
    [StorageVersion("3.3.0.0")]
    public class CAMObject : GenericObject2, ICAMObject3, ILanguageModelProvider, ILanguageModelProviderBuildPropertiesControl, IObject2, IRefactoringCommandContext, ISupportRefactoring, ISoftMotionObject
    {
        /// <summary>
        /// Set through MetaObject. GetLanguageModel, GetDeclarationSnippet and Name read its name
        /// and GUID, and the refactoring members test it for null, so it has to be assigned before
        /// any of them are used.
        /// </summary>
        private IMetaObject _metaObject;
        /// <summary>
        /// Exposed through UniqueIdGenerator; the private nested class only forwards the interface
        /// calls to DefaultUniqueIdGenerator.
        /// </summary>
        private readonly IUniqueIdGenerator _idGen = new LocalUniqueIdGenerator();

        /// <summary>
        /// The namespace GUID reported by both NamespaceGuid and Namespace, the same for every
        /// instance.
        /// </summary>
        static readonly Guid GUID_POUNAMESPACE = new Guid("{E5B60C93-5445-4e40-ADA9-CD9C005549B4}");
        /// <summary>
        /// The smallest gap ModifyPoint keeps between neighbouring point X values, and the
        /// tolerance above which CheckContinuity reports a jump.
        /// </summary>
        static readonly double _cEpsilon = 1.0e-6;
        
        /// <summary>
        /// Stored and copied with the data content, but the public Name property reads the meta
        /// object's name and ignores writes, so this field does not feed the generated code.
        /// </summary>
        [DefaultSerialization("Name")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        string _Name;
        /// <summary>
        /// Master and slave ranges of the cam. CheckDimension and ModifyPoint pin the first and
        /// last point X to dMasterStart and dMasterEnd, and clamp Y into dSlaveStart..dSlaveEnd.
        /// </summary>
        [DefaultSerialization("Dimension")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        CAMArea _Dimension;
        /// <summary>
        /// When true, ModifyPoint copies edits of the first or last point to the other end,
        /// CheckPeriod may move the end Y, and CheckContinuity also checks the joint between the
        /// last and the first segment.
        /// </summary>
        [DefaultSerialization("Periodic")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Default)]
        bool _Periodic;
        /// <summary>
        /// The slave rise of one period. CheckPeriod and ModifyPoint round Y differences to whole
        /// multiples of it, and a value of 0 makes CheckPeriod do nothing.
        /// </summary>
        [DefaultSerialization("Period")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Default)]
        double _Period;
        /// <summary>
        /// Points ordered by ascending X. GetLeftRightPoint and GetClosestPoint scan them in list
        /// order, and segment i runs from point i to point i+1, so a list of N points is paired
        /// with N-1 segments.
        /// </summary>
        [DefaultSerialization("Points")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        ArrayList _Points;
        /// <summary>
        /// Segments paired index by index with _Points. Most loops cast each element to
        /// ICAMSegment; the Min/Max properties cast each one to ICAMSegment2.
        /// </summary>
        [DefaultSerialization("Segments")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        ArrayList _Segments;
        /// <summary>
        /// A bit mask of the continuity orders to check: bit 0 position, bit 1 velocity, bit 2
        /// acceleration and bit 3 jerk, as CheckContinuity tests masks 1, 2, 4 and 8. The default 7
        /// checks position, velocity and acceleration but not jerk.
        /// </summary>
        [DefaultSerialization("ContinuityRequirements")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Default)]
        uint _ContinuityRequirements = 7;
        /// <summary>
        /// Tappet tracks, each with an ID and its own tappets. GetDeclarationSnippet flattens them
        /// into one tappet array, and CheckDimension drops tappets outside the master range and any
        /// track left empty.
        /// </summary>
        [DefaultSerialization("TappetTracks")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        ArrayList _TappetTracks;
        /// <summary>
        /// Compile settings read by GetDeclarationSnippet, notably CompileType and the table size
        /// Points.
        /// </summary>
        [DefaultSerialization("Properties")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        CAMProperty _Properties;

        /// <summary>
        /// Segment Manager
        /// </summary>
        private static CAMSegmentManager s_csm;

        /// <summary>
        /// Builds the default cam: a 360 by 360 area, periodic with period 360, and four points at
        /// master 0, 120, 240 and 360 joined by three CAMSegPoly5 segments.
        /// </summary>
        public CAMObject()
        {
            //Create Static Segment Manager
            if (s_csm == null) s_csm = new CAMSegmentManager();

            // Both axes span 0..360. The points below are computed from dMasterEnd and dSlaveEnd,
            // so these fields have to be set before them.
            _Dimension = new CAMArea(0, 0, 360, 360);
            _Dimension.dMasterStart = 0;
            _Dimension.dMasterEnd = 360;
            _Dimension.dSlaveStart = 0;
            _Dimension.dSlaveEnd = 360;

            _Periodic = true;
            _Period = 360;
            _Points = new ArrayList();
            _Points.Add(new CAMPoint(0, 0, 0, 0, 0, false, true, true, true, false));
            // The start and end points carry velocity 0; the two inner points carry dMasterEnd /
            // dSlaveEnd, which is 360 / 360 = 1 here.
            _Points.Add(new CAMPoint(_Dimension.dMasterEnd / 3, _Dimension.dSlaveEnd / 3, _Dimension.dMasterEnd / _Dimension.dSlaveEnd, 0, 0, true, true, true, true, false));
            _Points.Add(new CAMPoint(_Dimension.dMasterEnd * 2 / 3, _Dimension.dSlaveEnd * 2 / 3, _Dimension.dMasterEnd / _Dimension.dSlaveEnd, 0, 0, true, true, true, true, false));
            _Points.Add(new CAMPoint(_Dimension.dMasterEnd, _Dimension.dSlaveEnd, 0, 0, 0, false, true, true, true, false));
            // Each segment is given the same point objects that are held in _Points, so
            // neighbouring segments are built from their shared joint point.
            _Segments = new ArrayList();
            _Segments.Add(new CAMSegPoly5((CAMPoint) _Points[0], (CAMPoint) _Points[1]));
            _Segments.Add(new CAMSegPoly5((CAMPoint) _Points[1], (CAMPoint) _Points[2]));
            _Segments.Add(new CAMSegPoly5((CAMPoint) _Points[2], (CAMPoint) _Points[3]));

            // Starts with no tappet tracks, so the generated code declares no tappet array until a
            // track with active tappets exists.
            _TappetTracks = new ArrayList();

            _Properties = new CAMProperty();

            _Name = "Cam";
        }

        /// <summary>
        /// Floored remainder: for positive m the result is not negative, unlike the % operator.
        /// Example with m = 360: x = 370 gives i = 1 and 10; x = -10 gives Truncate 0, decremented
        /// to -1, so -10 + 360 = 350.
        /// </summary>
        internal static double fmod(double x, double m)
        {
            // A zero modulus returns 0 instead of dividing by zero.
            if (m == 0) return 0;
            int i = (int) Math.Truncate(x/m);
            if (x < 0) i--;

            return x - i*m;
        }

        /// <summary>
        /// Forwards each IUniqueIdGenerator member explicitly to the DefaultUniqueIdGenerator base,
        /// so the instance can be handed out through the interface.
        /// </summary>
        private class LocalUniqueIdGenerator : DefaultUniqueIdGenerator, IUniqueIdGenerator
        {
            void IUniqueIdGenerator.Reset() { base.Reset(); }
            long IUniqueIdGenerator.GetNext(bool bMarkAsUsed) { return base.GetNext(bMarkAsUsed); }
            void IUniqueIdGenerator.Use(long nId) { base.Use(nId); }
            bool IUniqueIdGenerator.IsUsed(long nId) { return base.IsUsed(nId); }
            void IUniqueIdGenerator.RestoreFromString(string st) { base.RestoreFromString(st); }
            string IUniqueIdGenerator.StoreToString() { return base.StoreToString(); }
        }

        #region ILanguageModelProvider Members

        public string GetLanguageModel()
        {
            // Without a meta object there is no name or GUID to put into the model.
            if (_metaObject == null)
                throw new InvalidOperationException("This object does not belong to a meta object.");

            Guid applicationid = Guid.Empty;
            Guid plclogicid = Guid.Empty;

            // Only the direct parent is inspected. When it is neither an application nor a PLC
            // logic object, both IDs stay empty and neither attribute is written.
            if (_metaObject.ParentObjectGuid != Guid.Empty)
            {
                IMetaObject metaParent = APEnvironment.ObjectMgr.GetObjectToRead(_metaObject.ProjectHandle, _metaObject.ParentObjectGuid);
                System.Diagnostics.Debug.Assert(metaParent != null);
                if (metaParent.Object is ApplicationObject.IApplicationObject)
                    applicationid = metaParent.ObjectGuid;
                else if (metaParent.Object is PlcLogicObject.IPlcLogicObject)
                    plclogicid = metaParent.ObjectGuid;
            }

            // The XML goes into an in-memory StringWriter. Closing the XmlTextWriter at the end
            // flushes it, and StringWriter.ToString still returns the text after that.
            TextWriter writer = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);

            xmlWriter.WriteStartElement("language-model");
            if (applicationid != Guid.Empty)
                xmlWriter.WriteAttributeString("application-id", applicationid.ToString());
            if (plclogicid != Guid.Empty)
                xmlWriter.WriteAttributeString("plclogic-id", plclogicid.ToString());
            xmlWriter.WriteAttributeString("object-id", XmlConvert.ToString(_metaObject.ObjectGuid));
            IProject project = APEnvironment.Engine.Projects.GetProjectByHandle(_metaObject.ProjectHandle);
            System.Diagnostics.Debug.Assert(project != null);
            if (project.Library)
                xmlWriter.WriteAttributeString("library-id", project.Id);

            //Export Global VarList
            xmlWriter.WriteStartElement("global-interface");
            xmlWriter.WriteAttributeString("id", XmlConvert.ToString(_metaObject.ObjectGuid));
            xmlWriter.WriteAttributeString("name", GetGVLName(_metaObject.Name));

            String stDeclaration = GetDeclarationSnippet();
            // The implementation snippet is built even when no POU is written, because building it
            // runs CheckContinuity; the continuity warnings are therefore refreshed on every
            // language model request.
            String stImplementation = GetImplementationSnippet();
            if (stDeclaration.Length > 0)
                xmlWriter.WriteElementString("interface", stDeclaration);
            xmlWriter.WriteEndElement();

            // Write POU (see CR 137974)
            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 4, 0, 0)
                && !APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 4, 4, 0))
            {
                // The POU needs its own ID. Incrementing byte 10 of the object GUID's byte form
                // gives a different GUID that is the same every time for the same object. A byte
                // of 255 wraps to 0 under C#'s default unchecked arithmetic.
                byte[] bGuid = _metaObject.ObjectGuid.ToByteArray();
                bGuid[10]++;
                xmlWriter.WriteStartElement("pou");
                xmlWriter.WriteAttributeString("id", XmlConvert.ToString(new Guid(bGuid)));
                xmlWriter.WriteAttributeString("name", _metaObject.Name);

                // The program is named after the object with the suffix _POU, and its body is the
                // registration code from GetImplementationSnippet. Doubled braces in the format
                // string produce the literal braces of the attribute lines.
                string stInterfacePOU = string.Format(@"
    {{attribute 'hide'}}
    {{attribute 'linkalways'}}
    {{attribute 'call_after_global_init_slot':='51000'}}
    {{implicit on}}
    PROGRAM {0}_POU
    VAR
    END_VAR
    ",
                    _metaObject.Name);
                xmlWriter.WriteElementString("interface", stInterfacePOU);
                xmlWriter.WriteElementString("body", stImplementation);
                xmlWriter.WriteEndElement();
            }

            // Closes the language-model root; every child element has been closed by this point.
            xmlWriter.WriteEndElement();
            xmlWriter.Close();
            return writer.ToString();
        }

        internal static string GetGVLName(string stMetaObjectName)
        {
            // Changed for CR 100704: If there are several SMC_CAM objects in the application,
            // then each must be declared in its own GVL, otherwise there will be a syntax error.
            if (!APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 5, 0))
            {
                return stMetaObjectName;
            }
            return "GVL_for_" + stMetaObjectName;
        }

        /// <summary>
        /// Appends one SMC_CAMTappet initializer with the tappet position x, the pass code ctt, the
        /// track ID as iGroupID and the action code cta. The caller sets bLast for the final
        /// element, which closes the array literal with ")];" instead of continuing with "),".
        /// </summary>
        private void AddTappetDeclarationSnippet(StringBuilder sb, IConverterToIEC conv, int iID, double x,
                                                 int ctt, int cta, bool bLast)
        {
            sb.Append("\t(x := ");
            sb.Append(conv.GetReal(x, TypeClass.LReal));
            sb.Append(", ctt := ");
            sb.Append(ctt);
            sb.Append(", iGroupID := ");
            sb.Append(iID);
            sb.Append(", cta := ");
            sb.Append(cta);
            if (bLast)
                sb.Append(")];\n");
            else
                sb.Append("),\n");
        }

        /// <summary>
        /// Builds the VAR_GLOBAL block: a table variable named after the object with suffix _A,
        /// shaped by CompileType; an optional tappet array with suffix _T; and an MC_CAM_REF
        /// variable named after the object that points at both. Compiler version checks choose the
        /// attribute lines, REAL or LREAL tables, extra points for line segments and some
        /// MC_CAM_REF fields. Requires MetaObject to be set.
        /// </summary>
        internal string GetDeclarationSnippet()
        {
            // Every floating-point value below is formatted through this converter as an LREAL
            // literal.
            IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.EditorShort);

            StringBuilder sb = new StringBuilder();

            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 4, 0, 0))
            {
                // Declare tables as global --> Disable criticality
                sb.AppendLine(@"
{attribute 'linkalways'}
");
            }
            sb.Append("VAR_GLOBAL\n");

            // Declare first of tables to force reinit at online change
            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 2, 0) &&
                !APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 7, 0))
            {
                // Changed for CR 132106: 'init_on_onlchange' is not necessary anymore for table variables 
                // that are stored in a function block.
                sb.Append("{attribute 'init_on_onlchange'}\n");
            }

            // SMC_CAMXYVA
            IList<ICAMPoint> points = new ListAdaptor<ICAMPoint>(_Points);

            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 5, 0))
                points = InsertPointsForLineSegments();

            // The compile types give different table shapes. LINEAR_INTERPOLATION lists the points
            // with position, velocity and acceleration, POINTS_YV samples only slave positions,
            // and POINTS_A samples master and slave pairs.
            switch (Properties.CompileType)
            {
                case CAMCompileType.LINEAR_INTERPOLATION:
                    SerializeXYVAPoints(_metaObject.Name, points, sb, conv);
                    break;
                case CAMCompileType.POINTS_YV:
                    {
                        sb.Append(_metaObject.Name);
                        if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 0, 0))
                        {
                            sb.Append("_A: SMC_CAMTable_LREAL_");
                        }
                        else
                        {
                            sb.Append("_A: SMC_CAMTable_REAL_");
                        }
                        sb.Append(Properties.Points);
                        sb.Append("_1 := (\r\n\t\t");
                        // InvariantCulture keeps a decimal point in the range values whatever the
                        // machine's culture. The editor and table ranges are both taken from
                        // Dimension.
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorMasterMin := {0}, fEditorMasterMax := {1},",
                            Dimension.dMasterStart, Dimension.dMasterEnd);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fTableMasterMin := {0}, fTableMasterMax := {1},\r\n\t\t",
                            Dimension.dMasterStart, Dimension.dMasterEnd);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorSlaveMin := {0}, fEditorSlaveMax := {1},",
                            Dimension.dSlaveStart, Dimension.dSlaveEnd);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fTableSlaveMin := {0}, fTableSlaveMax := {1},\r\n\t\tTable :=[\r\n",
                            Dimension.dSlaveStart, Dimension.dSlaveEnd);

                        // Samples are spread evenly over the master range. Example: 0..360 with
                        // Points = 5 gives dstep = 90 and samples at 0, 90, 180, 270 and 360.
                        double dstep = (Dimension.dMasterEnd - Dimension.dMasterStart) / (Properties.Points - 1);
                        for (int i=0; i<Properties.Points; i++)
                        {
                            sb.Append("\t\t\t");
                            // Math.Min keeps the last sample from landing past dMasterEnd through
                            // rounding in i * dstep.
                            double dx = Math.Min(Dimension.dMasterStart + i * dstep , Dimension.dMasterEnd);
                            // Each row is the slave value of the segment that contains dx, or 0
                            // when no segment contains it.
                            sb.Append(conv.GetReal(CalcSlaveValue(dx), TypeClass.LReal));
                            // The last row closes both the table and the structure initializer.
                            if (i == Properties.Points - 1) sb.Append("]);\n");
                            else sb.Append(",\n");
                        }
                        break;
                    }
                case CAMCompileType.POINTS_A:
                    {
                        sb.Append(_metaObject.Name);
                        if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 0, 0))
                        {
                            sb.Append("_A: SMC_CAMTable_LREAL_");
                        }
                        else
                        {
                            sb.Append("_A: SMC_CAMTable_REAL_");
                        }
                        sb.Append(Properties.Points);
                        sb.Append("_2 := (\r\n\t\t");
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorMasterMin := {0}, fEditorMasterMax := {1},",
                            Dimension.dMasterStart, Dimension.dMasterEnd);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fTableMasterMin := {0}, fTableMasterMax := {1},\r\n\t\t",
                            Dimension.dMasterStart, Dimension.dMasterEnd);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fEditorSlaveMin := {0}, fEditorSlaveMax := {1},",
                            Dimension.dSlaveStart, Dimension.dSlaveEnd);
                        sb.AppendFormat(CultureInfo.InvariantCulture, "fTableSlaveMin := {0}, fTableSlaveMax := {1},\r\n\t\tTable :=[\r\n",
                            Dimension.dSlaveStart, Dimension.dSlaveEnd);

                        double dstep = (Dimension.dMasterEnd - Dimension.dMasterStart) / (Properties.Points - 1);
                        for (int i=0; i<Properties.Points; i++)
                        {
                            // Each row holds the master position and its slave value, for example
                            // 90 followed by CalcSlaveValue(90).
                            double dx = Math.Min(Dimension.dMasterStart + i * dstep, Dimension.dMasterEnd);
                            sb.Append("\t\t\t[");
                            sb.Append(conv.GetReal(dx, TypeClass.LReal));
                            sb.Append(", ");
                            sb.Append(conv.GetReal(CalcSlaveValue(dx), TypeClass.LReal));
                            if (i == Properties.Points - 1) sb.Append("]]);\n");
                            else sb.Append("],\n");
                        }
                        break;
                    }
            }

            // SMC_CAMTappet_T
            int nTappetNumber = 0;
            // The first pass only counts entries, so the array bound can be written before the
            // elements. A tappet with the same action in both directions counts once; otherwise
            // each pass with an action other than NO_ACTION counts once. Example: SETON forward
            // and PULSE backward count 2, while NO_ACTION forward and SETOFF backward count 1.
            for (int iTappetTrackCount = 0; iTappetTrackCount < _TappetTracks.Count; iTappetTrackCount++)
            {
                ICAMTappetTrack tt = (ICAMTappetTrack) _TappetTracks[iTappetTrackCount];

                for (int iTappetCount = 0; iTappetCount < tt.NumberOfTappets; iTappetCount++)
                {
                    ICAMTappet tp = tt.GetTappet(iTappetCount);

                    if (tp.NegativePass.ActionType == tp.PositivePass.ActionType)
                        {
                        if (tp.NegativePass.ActionType != CAMTappetActionType.NO_ACTION)
                            nTappetNumber++;
                        }
                    else
                        {
                        if (tp.PositivePass.ActionType != CAMTappetActionType.NO_ACTION)
                            nTappetNumber++;
                        if (tp.NegativePass.ActionType != CAMTappetActionType.NO_ACTION)
                            nTappetNumber++;
                        }
                }
            }
            // Kept for nTappets and the pt field, because nTappetNumber is counted down to 0 while
            // the elements are written.
            int nTappetCount = nTappetNumber;

            // Without any active tappet, no _T array is declared and MC_CAM_REF gets no pt field.
            if (nTappetNumber > 0)
            {
                if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 2, 0) &&
                    !APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 7, 0))
                {
                    // Changed for CR 132106: 'init_on_onlchange' is not necessary anymore for table variables 
                    // that are stored in a function block.
                    sb.Append("{attribute 'init_on_onlchange'}\n");
                }
                sb.Append(_metaObject.Name);
                sb.Append("_T: ARRAY[0..");
                // The upper bound is the count minus one; for example, three entries give
                // ARRAY[0..2].
                sb.Append(nTappetNumber - 1); 
                sb.Append("] OF SMC_CAMTappet := [\n");

                // The second pass writes the entries in the same track and tappet order as the
                // count. Pre-decrementing nTappetNumber for each written entry marks the last one
                // when it reaches 0.
                for (int iTappetTrackCount = 0; iTappetTrackCount < _TappetTracks.Count; iTappetTrackCount++)
                {
                    ICAMTappetTrack tt = (ICAMTappetTrack) _TappetTracks[iTappetTrackCount];

                    for (int iTappetCount = 0; iTappetCount < tt.NumberOfTappets; iTappetCount++)
                    {
                        ICAMTappet tp = tt.GetTappet(iTappetCount);

                        // Für Normal- und Reverse-Pass sind Start- und Endposition und die Aktion gleich
                        if (tp.NegativePass.ActionType == tp.PositivePass.ActionType)
                            {
                            // The same action in both directions is written as one entry with ctt
                            // 1. The action code cta is 0 for SETON, 1 for SETOFF and 2 for PULSE.
                            switch (tp.NegativePass.ActionType)
                                {
                                case CAMTappetActionType.SETON:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 1, 0, --nTappetNumber == 0);
                                    break;
                                case CAMTappetActionType.SETOFF:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 1, 1, --nTappetNumber == 0);
                                    break;
                                case CAMTappetActionType.PULSE:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 1, 2, --nTappetNumber == 0);
                                    break;
                                }
                            }
                        else
                            {
                            // Für Normal- und Reverse-Pass unterscheiden sich Start- und Endposition und die Aktion
                            switch (tp.NegativePass.ActionType)
                                {
                                // With differing actions, the negative-pass entry is written first
                                // with ctt 2, and then the positive-pass entry with ctt 0.
                                case CAMTappetActionType.SETON:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 2, 0, --nTappetNumber == 0);
                                    break;
                                case CAMTappetActionType.SETOFF:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 2, 1, --nTappetNumber == 0);
                                    break;
                                case CAMTappetActionType.PULSE:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 2, 2, --nTappetNumber == 0);
                                    break;
                                }

                            switch (tp.PositivePass.ActionType)
                                {
                                case CAMTappetActionType.SETON:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 0, 0, --nTappetNumber == 0);
                                    break;
                                case CAMTappetActionType.SETOFF:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 0, 1, --nTappetNumber == 0);
                                    break;
                                case CAMTappetActionType.PULSE:
                                    AddTappetDeclarationSnippet(sb, conv, tt.ID, tp.X, 0, 2, --nTappetNumber == 0);
                                    break;
                                }
                        }
                    }
                }
                    }

            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 2, 0) &&
                !APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 7, 0))
                {
                // Changed for CR 132106: 'init_on_onlchange' is not necessary anymore for table variables 
                // that are stored in a function block.
                sb.Append("{attribute 'init_on_onlchange'}\n");
            }
            // MC_CAM_REF
            sb.Append(_metaObject.Name);
            sb.Append(": MC_CAM_REF := (nElements := ");
            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 0, 0))
                switch (Properties.CompileType)
                {
                    case CAMCompileType.LINEAR_INTERPOLATION:
                        // points.Count includes any points added by InsertPointsForLineSegments,
                        // so it matches the rows written into the XYVA table.
                        sb.Append(points.Count);
                        sb.Append(", byType := 3");
                        break;
                    case CAMCompileType.POINTS_YV:
                        sb.Append(Properties.Points);
                        sb.Append(", byType := 1, byVarType := 6");
                        break;
                    case CAMCompileType.POINTS_A:
                        sb.Append(Properties.Points);
                        sb.Append(", byType := 2, byVarType := 6");
                        break;
                }
            else
            {
                sb.Append(NumberOfPoints);
                sb.Append(", byType := 3");
            }
            sb.Append(", xStart := ");
            sb.Append(conv.GetReal(Dimension.dMasterStart,TypeClass.LReal));
            sb.Append(", xEnd := ");
            sb.Append(conv.GetReal(Dimension.dMasterEnd, TypeClass.LReal));
            sb.Append(", nTappets := ");
            sb.Append(nTappetCount);
            sb.Append(", strCAMName := '");
            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 5, 0, 0))
            {
                sb.Append(Name);
            }
            else
            {
                sb.Append("Cam");
            }
            // pce refers to the _A table; pt is added only when the tappet array was declared.
            sb.Append("', pce := ADR(");
            sb.Append(_metaObject.Name);
            sb.Append("_A)");
            if (nTappetCount > 0)
            {
                sb.Append(", pt := ADR(");
                sb.Append(_metaObject.Name);
                sb.Append("_T)");
            }
            if (APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 4, 4, 0))
            {
                sb.Append(", xPartofLM := TRUE");
            }

            sb.Append(");\n");
            sb.Append("END_VAR\n");
            
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the point sequence from the segments for the XYVA table. Each segment adds its
        /// start and end point, skipping a point equal to the one just added, so a joint shared by
        /// neighbouring segments appears once. A LINE segment also gets points with its slope and
        /// zero acceleration where the stored point differs. Example: a line from (0, 0) with V 0
        /// to (90, 45) has slope 0.5, so (0, 0, 0.5, 0, 0) follows the start point and the table
        /// holds two rows at X = 0.
        /// </summary>
        private IList<ICAMPoint> InsertPointsForLineSegments()
        {
            var result = new List<ICAMPoint>();

            foreach (ICAMSegment segment in _Segments)
            {
                AddPointIfDifferent(result, segment.StartPoint);
                // A zero-width line gets no extra points, which also avoids dividing by dx = 0.
                if (segment.Type == CAMSegmentType.LINE
                    && segment.EndPoint.X != segment.StartPoint.X)
                {
                    double dx = segment.EndPoint.X - segment.StartPoint.X;
                    double dv = (segment.EndPoint.Y - segment.StartPoint.Y) / dx;
                    // No extra point is needed when the stored point already has zero acceleration
                    // and a velocity within a relative 1e-7 of the slope.
                    if (segment.StartPoint.A != 0 || !CloseRel(segment.StartPoint.V, dv, 1e-7))
                        result.Add(new CAMPoint(segment.StartPoint.X, segment.StartPoint.Y, dv, 0, 0));
                    if (segment.EndPoint.A != 0 || !CloseRel(segment.EndPoint.V, dv, 1e-7))
                        result.Add(new CAMPoint(segment.EndPoint.X, segment.EndPoint.Y, dv, 0, 0));
                }
                // The end point is compared with the last added entry, which may be the extra
                // slope point, so it is added unless it equals that entry.
                AddPointIfDifferent(result, segment.EndPoint);
            }

            return result;
        }

        /// <summary>
        /// A comparison scaled by the larger magnitude. Example: 0.5 and 0.50000001 differ by 1e-8,
        /// which is below 1e-7 * 0.50000001, so they count as close. Two zeros are close; for dEps
        /// below 1, zero and a nonzero value are not.
        /// </summary>
        static bool CloseRel(double d1, double d2, double dEps)
        {
            return Math.Abs(d1 - d2) <= dEps * Math.Max(Math.Abs(d1), Math.Abs(d2));
        }

        /// <summary>
        /// Compares only with the last element, so equal points with other points between them are
        /// both kept.
        /// </summary>
        private static void AddPointIfDifferent(IList<ICAMPoint> points, ICAMPoint cp)
        {
            if (points.Count == 0 || !PointEq(cp, points[points.Count - 1]))
                points.Add(cp);
        }

        /// <summary>
        /// Exact floating-point equality of X, Y, V and A; J is not compared.
        /// </summary>
        private static bool PointEq(ICAMPoint cp1, ICAMPoint cp2)
        {
            return cp1.X == cp2.X && cp1.Y == cp2.Y && cp1.V == cp2.V && cp1.A == cp2.A;
        }

        /// <summary>
        /// Writes the points as an ARRAY[0..n-1] OF SMC_CAMXYVA initializer, one row per point with
        /// dX, dY, dV and dA as LREAL literals; the last row closes the array.
        /// </summary>
        private static void SerializeXYVAPoints(string stObjectName, IList<ICAMPoint> points, StringBuilder sb, IConverterToIEC conv)
        {
            int nNumberOfPoints = points.Count;
            sb.Append(stObjectName);
            sb.Append("_A: ARRAY[0..");
            sb.Append(nNumberOfPoints - 1);
            sb.Append("] OF SMC_CAMXYVA := [\n");
            for (int iPointCount=0; iPointCount < nNumberOfPoints; iPointCount++)
            {
                ICAMPoint cp = points[iPointCount];
                sb.Append("\t(dX := ");
                sb.Append(conv.GetReal(cp.X, TypeClass.LReal));
                sb.Append(", dY := ");
                sb.Append(conv.GetReal(cp.Y, TypeClass.LReal));
                sb.Append(", dV := ");
                sb.Append(conv.GetReal(cp.V, TypeClass.LReal));
                sb.Append(", dA := ");
                sb.Append(conv.GetReal(cp.A, TypeClass.LReal));

                if (iPointCount == nNumberOfPoints - 1) sb.Append(")];\n");
                else sb.Append("),\n");
            }
        }

        private string GetImplementationSnippet()
        {
            // Runs first, so the continuity warnings are rebuilt whenever the snippet is
            // requested, even for compiler versions that produce no registration code.
            CheckContinuity();

            StringBuilder sb = new StringBuilder();

            // Register cam at manager
            if(APEnvironment.CompilerVersionMgr.CompilerVersionGreaterEq(3, 4, 0, 0))
            {
                sb.AppendFormat(@"
{{IF defined(pou:SMC_CAM_OBJECTMANAGER)}}
g_CAMManager.Register(ADR({0}));
{{END_IF}}
", _metaObject.Name);
            }

            return sb.ToString();
        }
        #endregion
        #region IObject Members

        /// <summary>
        /// Returns 1 when any child is given, -1 when the parent is not accepted and 0 otherwise.
        /// Children are checked first, so a non-empty child list decides the result even with an
        /// unaccepted parent.
        /// </summary>
        public int CheckRelationships(IObject parent, IObject[] childObjects)
        {
            if (childObjects.Length != 0) return 1;
            if (!AcceptsParentObject(parent)) return (-1);

            return 0;
        }

        public bool CanRename
        {
            get { return true; }
        }

        /// <summary>
        /// The placement rules for parents and the top level are delegated to Common.
        /// </summary>
        public bool AcceptsParentObject(IObject parentObject)
        {
            return Common.AcceptsParentObject(parentObject);
        }

        public bool AcceptsTopLevel(int nProjectHandle)
        {
            return Common.AcceptsTopLevel(nProjectHandle);
        }

        /// <summary>
        /// Cam objects take no child of any type, which matches the child test in
        /// CheckRelationships.
        /// </summary>
        public bool AcceptsChildObject(Type childObjectType)
        {
            return false;
        }

        public static Guid NamespaceGuid
        {
            get { return GUID_POUNAMESPACE; }
        }

        public Guid Namespace
        {
            get { return (CAMObject.NamespaceGuid); }
        }

        /// <summary>
        /// Both Common checks must pass: a valid identifier and ASCII characters only.
        /// </summary>
        public bool CheckName(string stName)
        {
            return Common.CheckIdentifier(stName) && Common.IsASCII(stName);
        }

        /// <summary>
        /// There are no embedded objects and no searchable text content, so this member and
        /// GetContentString return null.
        /// </summary>
        public IEmbeddedObject[] EmbeddedObjects
        {
            get { return null; }
        }

        public string GetContentString(ref long nPosition, ref int nLength, bool bWord)
        {
            return null;
        }

        /// <summary>
        /// Splits the position into line and offset but has no text for it, so the result is null.
        /// </summary>
        public string GetPositionText(long nPosition)
        {
            long lLine;
            short shOffset;

            PositionHelper.SplitPosition(nPosition, out lLine, out shOffset);

            return null;
        }

        public void HandleRenamed() 
        {
            return;
        }

        /// <summary>
        /// The setter has no checks. A null value turns off refactoring support and makes
        /// GetLanguageModel throw InvalidOperationException.
        /// </summary>
        public IMetaObject MetaObject
        {
            get { return _metaObject; }
            set { _metaObject = value; }
        }

        public IUniqueIdGenerator UniqueIdGenerator
        {
            get { return _idGen; }
        }
        
        #endregion
        #region ICAMObject Members

        /// <summary>
        /// Returns a snapshot whose point, segment and tappet-track lists hold clones of this
        /// object's elements; the name and the area are cloned as well. The properties object is
        /// passed as the same reference.
        /// </summary>
        public ICAMDataContent GetCAMDataContent()
        {
            ArrayList points = new ArrayList(_Points.Count);
            foreach (ICAMPoint cp in _Points)
            {
                points.Add(cp.Clone());
            }
            
            ArrayList segments = new ArrayList(_Segments.Count);
            foreach (ICAMSegment cs in _Segments)
            {
                segments.Add(cs.Clone());
            }   

            ArrayList tappettracks = new ArrayList(_TappetTracks.Count);
            foreach (ICAMTappetTrack cs in _TappetTracks)
            {
                tappettracks.Add(cs.Clone());
            }

            return new CAMDataContent((String)_Name.Clone(), (CAMArea)(_Dimension.Clone()), 
				_Periodic, _Period, points, segments, _ContinuityRequirements, tappettracks, _Properties);
        }

        /// <summary>
        /// Replaces the whole state from content of type CAMDataContent; any other ICAMDataContent
        /// implementation fails the casts with InvalidCastException. ArrayList.Clone is shallow, so
        /// the new lists hold the same point, segment and track objects as the content, while the
        /// name, area and properties are cloned.
        /// </summary>
        public void SetCAMDataContent(ICAMDataContent cdc)
        {
            _Name = (String)((CAMDataContent) cdc)._Name.Clone();
            _Dimension = (CAMArea) ((CAMDataContent) cdc)._Dimension.Clone();
            _Periodic = ((CAMDataContent) cdc)._Periodic;
            _Period = ((CAMDataContent) cdc)._Period;
            _Points = (ArrayList) ((CAMDataContent) cdc)._Points.Clone();
            _Segments = (ArrayList) ((CAMDataContent) cdc)._Segments.Clone();
            _ContinuityRequirements = ((CAMDataContent) cdc)._ContinuityRequirements;
            _TappetTracks = (ArrayList) ((CAMDataContent) cdc)._TappetTracks.Clone();
            _Properties = (CAMProperty)((CAMDataContent) cdc)._Properties.Clone();
        }

        /// <summary>
        /// Reads the meta object's name, so it needs MetaObject to be set. Assignments are ignored
        /// and leave _Name untouched.
        /// </summary>
        public String Name
        {
            get
            {
                return _metaObject.Name;
            }
            set
            {
                //don't care
            }
        }

        /// <summary>
        /// The setter casts to CAMArea, so any other ICAMArea implementation throws
        /// InvalidCastException. Points are not adjusted to the new range until CheckDimension is
        /// called.
        /// </summary>
        public ICAMArea Dimension
        {
            get
            {
                return _Dimension;
            }
            set
            {
                _Dimension = (CAMArea) value;
            }
        }

        public Boolean Periodic
        {
            get
            {
                return _Periodic;
            }
            set
            {
                _Periodic = value;
            }
        }

        public double Period
        {
            get
            {
                return _Period;
            }
            set
            {
                _Period = value;
            }
        }

        /// <summary>
        /// Exposes the stored properties object itself, so changes made through it change this cam.
        /// </summary>
        public ICAMProperty2 Properties
        {
            get { return _Properties; }
        }

        /// <summary>
        /// Evaluates the slave position at master x on the first segment whose IsInside accepts x;
        /// outside all segments the result is 0. CalcVelValue, CalcAccValue and CalcJerkValue use
        /// the same lookup for the derivatives.
        /// </summary>
        public double CalcSlaveValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            double d = 0;
            if (cs != null) d = cs.GetY(x);
            return d;
        }

        public double CalcVelValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            double d = 0;
            if (cs != null) d = cs.GetV(x);
            return d;
        }

        public double CalcAccValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            double d = 0;
            if (cs != null) d = cs.GetA(x);
            return d;
        }

        public double CalcJerkValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            double d = 0;
            if (cs != null) d = cs.GetJ(x);
            return d;
        }

        /// <summary>
        /// Relies on _Points being sorted by X. cpLeft is the last point with X &lt;= x and cpRight
        /// the first point with X &gt; x. Example with points 0, 120, 240 and 360: x = 120 gives
        /// 120 and 240, x = 360 gives 360 and null, and x = -5 gives null and 0.
        /// </summary>
        private void GetLeftRightPoint(double x, out ICAMPoint cpLeft, out ICAMPoint cpRight)
        {
            cpLeft = null;
            cpRight = null;
            foreach (ICAMPoint cp in _Points)
            {
                if (cp.X > x)
                {
                    cpRight = cp;
                    return;
                }
                cpLeft = cp;
            }
            return;
        }
      
        /// <summary>
        /// Inserts a point inside the point range and splits the segment that starts at its left
        /// neighbour into two CAMSegPoly5 segments, whatever type the old segment had. Returns
        /// false when X is before the first point or at or after the last.
        /// </summary>
        public Boolean InsertPoint(double X, double Y, double V, double A, double J)
        {
            CAMPoint cpNew = new CAMPoint(X, Y, V, A, J, true, true, true, true, false);
            ICAMPoint cpLeft, cpRight;
            GetLeftRightPoint(X, out cpLeft, out cpRight);
            if (cpLeft == null || cpRight == null) return false;

            // Inserting directly after the left neighbour keeps the list sorted by X.
            _Points.Insert(_Points.IndexOf(cpLeft) + 1, cpNew);

            //Segment teilen
            foreach (ICAMSegment cs in _Segments)
            {
                // The segment is found by matching its start point rather than by index. The
                // method returns right after changing _Segments, so the enumeration does not
                // continue over the modified list.
                if (cs.StartPoint.Equals(cpLeft))
                {
                    int nIndex = _Segments.IndexOf(cs);
                    _Segments.Remove(cs);
					CAMSegPoly5 csLeft = new CAMSegPoly5(cpLeft, cpNew);
					CAMSegPoly5 csRight = new CAMSegPoly5(cpNew, cpRight);
                    _Segments.Insert(nIndex, csLeft);
                    _Segments.Insert(nIndex + 1, csRight);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Brings points, segments and tappets into the current Dimension. Returns true when points
        /// were removed, a Y was clamped, the cam was rebuilt or tappets were deleted; moving only
        /// the first or last X does not set the flag.
        /// </summary>
        public Boolean CheckDimension()
        {
            bool bChanged = false;
			
            if (GetPoint(0).X != Dimension.dMasterStart)
            {
                //remove points, stopping before the last point
                while (NumberOfPoints > 2 && GetPoint(1).X < Dimension.dMasterStart)
                {
                    // Removing point 1 also removes segment 1, which ran from point 1 to point 2;
                    // segment 0 is re-linked below. Example: a start of 150 with points 0, 120,
                    // 240 and 360 drops 120, then the first point moves to 150 and segment 0 runs
                    // to 240.
                    _Points.RemoveAt(1);
                    _Segments.RemoveAt(1);
                    bChanged = true;
                }
                if (NumberOfPoints > 1)
                {
                    GetPoint(0).X = Dimension.dMasterStart;
                    GetSegment(0).SetPoints(GetPoint(0), GetPoint(1));
                }
            }

            if (GetPoint(NumberOfPoints - 1).X != Dimension.dMasterEnd)
            {
                //remove points
                while (GetPoint(NumberOfPoints - 2).X > Dimension.dMasterEnd)
                {
                    // After the point is removed, NumberOfPoints is one smaller, so the segment
                    // index now addresses the segment that ended at the removed point. Example: an
                    // end of 200 with points 0, 120, 240 and 360 drops 240 and the segment
                    // 120..240; the last point then moves to 200 and the last segment runs
                    // 120..200.
                    _Points.RemoveAt(NumberOfPoints - 2);
                    _Segments.RemoveAt(NumberOfPoints - 2);
                    bChanged = true;
                }
                if (NumberOfPoints > 1)
                {
                    GetPoint(NumberOfPoints - 1).X = Dimension.dMasterEnd;
                    GetSegment(NumberOfSegments - 1).SetPoints(GetPoint(NumberOfPoints - 2),
                        GetPoint(NumberOfPoints - 1));
                }
            }

            for (int i = 0; i < NumberOfPoints; i++)
            {
                if (GetPoint(i).Y > Dimension.dSlaveEnd || GetPoint(i).Y < Dimension.dSlaveStart)
                {
                    // Clamps Y into dSlaveStart..dSlaveEnd; both segments touching the point are
                    // then re-linked to it.
                    GetPoint(i).Y = Math.Min(Math.Max(Dimension.dSlaveStart, GetPoint(i).Y), Dimension.dSlaveEnd);

                    //set related segments
                    if (i > 0)
                        GetSegment(i - 1).SetPoints(GetPoint(i - 1), GetPoint(i));

                    if (i < NumberOfPoints - 1)
                        GetSegment(i).SetPoints(GetPoint(i), GetPoint(i + 1));

                    bChanged = true;
                }
            }

            // A cam with fewer than two points is rebuilt as one segment from (dMasterStart,
            // dSlaveStart) to (dMasterEnd, dSlaveEnd).
            if (NumberOfPoints < 2)
            {
                //clear all
                while (NumberOfPoints > 0)
                {
                    _Points.RemoveAt(0);
                    _Segments.RemoveAt(0);
                    bChanged = true;
                }

                //set points 
                _Points.Insert(0, new CAMPoint(Dimension.dMasterStart, Dimension.dSlaveStart, 0, 0, 0));
                _Points.Insert(1, new CAMPoint(Dimension.dMasterEnd, Dimension.dSlaveEnd, 0, 0, 0));

                //set segment
                _Segments.Insert(0, new CAMSegPoly5(GetPoint(0), GetPoint(1)));
            }

            //check tappets
            for (int i = NumberOfTappetTracks - 1; i >= 0; i--)
            {
                ICAMTappetTrack tt = GetTappetTrack(i);
                for (int ii = tt.NumberOfTappets - 1; ii >= 0; ii--)
                {
                    ICAMTappet tp = tt.GetTappet(ii);
                    // Deleting by index shifts only the tappets already checked, since the loop
                    // runs backwards.
                    if (tp.X < Dimension.dMasterStart || tp.X > Dimension.dMasterEnd)
                    {
                        tt.DeleteTappet(ii);
                        bChanged = true;
                    }
                }
                // Removing a track shifts only the tracks already checked, since the loop runs
                // backwards.
                if (tt.NumberOfTappets == 0) DeleteTappetTrack(tt.ID);
            }

            return bChanged;
        }

        public Boolean CheckPeriod()
        {
            bool bChanged = false;
            if (Periodic && Period != 0)
            {
                // Keeps the total slave rise a whole multiple of Period: d2 counts the periods
                // nearest to the rise d, and the end Y moves only when d is not d2 periods.
                // Example: Period 360 and d = 350 give d2 = 1, so the end Y becomes the start Y
                // plus 360.
                double d = GetPoint(NumberOfPoints-1).Y - GetPoint(0).Y;
                // Math.Round rounds a quotient of .5 to the even number. For example, d = 180 with
                // period 360 gives 0.5 and d2 = 0, so the end Y is set back to the start Y.
                double d2 = Math.Round(d/Period);
                if(d2 * Period != d)
                {
                    GetPoint(NumberOfPoints - 1).Y = GetPoint(0).Y + d2 * Period;
                    GetSegment(NumberOfSegments - 1).SetPoints(GetPoint(NumberOfPoints - 2),
                                                                GetPoint(NumberOfPoints - 1));
                    bChanged = true;
                }
            }
            return bChanged;
        }

        /// <summary>
        /// Matches with Equals in list order and returns -1 when no point matches.
        /// </summary>
        public int GetIndexOfPoint(ICAMPoint cp)
        {
            for (int iCount = 0; iCount < _Points.Count; iCount++)
            {
                if (_Points[iCount].Equals(cp))
                    return (iCount);
            }
            return (-1);
        }

        public int NumberOfPoints
        {
            get
            {
                if (_Points != null)
                    return (_Points.Count);
                return 0;
            }
        }

        /// <summary>
        /// A segment matches only when its Type equals that of cs and Equals accepts it; returns -1
        /// when none does.
        /// </summary>
        public int GetIndexOfSegment(ICAMSegment cs)
        {
            for (int iCount = 0; iCount < _Segments.Count; iCount++)
            {
                if(((ICAMSegment) _Segments[iCount]).Type == cs.Type && _Segments[iCount].Equals(cs))
                    return (iCount);
            }
            return (-1);
        }

        public int NumberOfSegments
        {
            get
            {
                if (_Segments != null)
                    return (_Segments.Count);

                return 0;
            }
        }

        /// <summary>
        /// A linear scan that returns the first segment whose IsInside accepts x, so if two
        /// segments both accept a shared joint, the earlier one is used.
        /// </summary>
        public ICAMSegment GetSegmentWithPoint(double x)
        {
            ICAMSegment cs = null;
            foreach(ICAMSegment i in _Segments)
            {
                if (i.IsInside(x)) 
                {
                    cs = i;
                    break;
                }
            }
            return cs;
        }

        /// <summary>
        /// An index outside the list returns null instead of throwing; GetPoint does the same.
        /// </summary>
        public ICAMSegment GetSegment(int n)
        {
            if (n < 0 || n >= _Segments.Count) return null;
            return (ICAMSegment) _Segments[n];

        }

        public ICAMPoint GetPoint(int n)
        {
            if (n < 0 || n >= _Points.Count) return null;
            return (ICAMPoint) _Points[n];
            
        }

        /// <summary>
        /// Returns the point nearest to x by master distance; on a tie the left point wins. Example
        /// with points 0 and 120: x = 60 returns the point at 0, and x = 61 the point at 120.
        /// Returns null only when there are no points.
        /// </summary>
        public ICAMPoint GetClosestPoint(double x)
        {
            ICAMPoint cpLeft;
            ICAMPoint cpRight;

            GetLeftRightPoint(x, out cpLeft, out cpRight);
            if (cpLeft == null && cpRight == null) return null;

            if (cpLeft == null) return cpRight;
            if (cpRight == null) return cpLeft;

            if (Math.Abs(cpLeft.X - x) > Math.Abs(cpRight.X - x)) return cpRight;
            return cpLeft;
        }

        /// <summary>
        /// Replaces point n and keeps the cam consistent around it. X is kept at least _cEpsilon
        /// away from both neighbours, the first and last points are pinned to the master range, and
        /// Y is clamped into the slave range. The adjoining segments are then re-linked, and in a
        /// periodic cam an edit of the first or last point is carried to the opposite end. The
        /// passed object is changed and stored. Returns false only for an invalid index.
        /// </summary>
        public Boolean ModifyPoint(int n, ICAMPoint point)
        {
            if (n < 0 || n >= NumberOfPoints)
            {
                return false;
            }

            // Example: neighbours at 100 and 200 with a requested X of 250 give 200 - 1e-6.
            if(n > 0) 
                point.X = Math.Max(point.X, ((ICAMPoint)_Points[n - 1]).X + _cEpsilon);
            else point.X = _Dimension.dMasterStart;

            if(n < NumberOfPoints - 1) 
                point.X = Math.Min(point.X, ((ICAMPoint)_Points[n + 1]).X - _cEpsilon);
            else point.X = _Dimension.dMasterEnd;

            point.Y = Math.Min(Math.Max(point.Y, _Dimension.dSlaveStart), _Dimension.dSlaveEnd);

            _Points[n] = point;

            int i = 0;
            bool ret = true;

            // Runs at most two passes. The non-short-circuit & still increments i on every test,
            // and a second pass happens only when the right segment's SetPoints returned false in
            // the first pass.
            while ((i++ < 2) & ret)
            {
                ret = false;

                // For the first point of a periodic cam, the last point takes over V, A and J, and
                // a Y shifted by whole periods if that Y stays inside the slave range; otherwise
                // it gets the same Y as the first point.
                if (n != 0)
                {
                    ((ICAMSegment)_Segments[n - 1]).SetPoints((ICAMPoint)_Points[n - 1], (ICAMPoint)_Points[n]);
                }
                else if (_Periodic)
                {
                    // Example with period 360, slave range 0..360 and last Y 360: a new first Y of
                    // 0 gives j = 1 and d = 360, which is kept. A new first Y of 10 gives j =
                    // round(350 / 360) = 1 and d = 370, which is outside the range, so the last Y
                    // becomes 10.
                    int j = (int) Math.Round((((CAMPoint) _Points[NumberOfPoints - 1]).Y - point.Y)/Period);
                    double d = point.Y + j*Period;
                    ((CAMPoint)_Points[NumberOfPoints - 1]).Y = (Dimension.dSlaveStart <= d && d <= Dimension.dSlaveEnd)
                                                                    ? d
                                                                    : point.Y;
                    ((CAMPoint)_Points[NumberOfPoints - 1]).V = point.V;
                    ((CAMPoint)_Points[NumberOfPoints - 1]).A = point.A;
                    ((CAMPoint)_Points[NumberOfPoints - 1]).J = point.J;

                    ((ICAMSegment)_Segments[NumberOfSegments - 1]).SetPoints((ICAMPoint)_Points[NumberOfPoints - 2],
                                                (ICAMPoint)_Points[NumberOfPoints - 1]);
                }

                if (n != NumberOfPoints - 1)
                {
                    ret = !((ICAMSegment)_Segments[n]).SetPoints((ICAMPoint)_Points[n], (ICAMPoint)_Points[n + 1]);
                }
                else if (_Periodic)
                {
                    // The same carry-over from the last point onto the first; the first segment is
                    // re-linked afterwards.
                    int j =  (int)Math.Round(( ((CAMPoint) _Points[0] ).Y - point.Y) / Period);
                    double d = point.Y + j*Period;
                    ((CAMPoint)_Points[0]).Y = (Dimension.dSlaveStart <= d && d <= Dimension.dSlaveEnd)
                                                                    ? d
                                                                    : point.Y;
                    ((CAMPoint)_Points[0]).V = point.V;
                    ((CAMPoint)_Points[0]).A = point.A;
                    ((CAMPoint)_Points[0]).J = point.J;
                    ((ICAMSegment)_Segments[0]).SetPoints((ICAMPoint)_Points[0], (ICAMPoint)_Points[1]);
                }
            }

            // Re-links the segment one further left, whose end point is the left neighbour of n.
            // For n = 1 in a periodic cam, the last point instead takes V, A and J from the first
            // point, and the last segment is re-linked.
            if (n > 1)
            {
                ((ICAMSegment)_Segments[n - 2]).SetPoints((ICAMPoint)_Points[n - 2], (ICAMPoint)_Points[n - 1]);
            }
            else if(n==1 && _Periodic)
            {
                ICAMPoint cpold = (ICAMPoint) ((ICAMPoint) _Points[n-1]).Clone();

                ((ICAMPoint)_Points[NumberOfPoints - 1]).Y += ((ICAMPoint) _Points[0]).Y - cpold.Y;
                ((ICAMPoint)_Points[NumberOfPoints - 1]).V = ((ICAMPoint)_Points[0]).V;
                ((ICAMPoint)_Points[NumberOfPoints - 1]).A = ((ICAMPoint)_Points[0]).A;
                ((ICAMPoint)_Points[NumberOfPoints - 1]).J = ((ICAMPoint)_Points[0]).J;

                ((ICAMSegment)_Segments[NumberOfSegments - 1]).SetPoints((ICAMPoint)_Points[NumberOfPoints - 2],
                                                (ICAMPoint)_Points[NumberOfPoints - 1]);
            }

            // Re-links the segment one further right. For the second-to-last point of a periodic
            // cam, the first point takes V, A and J from the last point, and the first segment is
            // re-linked.
            if (n < NumberOfPoints - 2)
            {
                ret = !((ICAMSegment)_Segments[n + 1]).SetPoints((ICAMPoint)_Points[n + 1], (ICAMPoint)_Points[n + 2]);
            }
            else if (n == NumberOfPoints - 2 && _Periodic)
            {
                ICAMPoint cpold = (ICAMPoint)((ICAMPoint)_Points[n + 1]).Clone();

                ((ICAMPoint)_Points[0]).Y += ((ICAMPoint)_Points[NumberOfPoints - 1]).Y - cpold.Y;
                ((ICAMPoint)_Points[0]).V = ((ICAMPoint)_Points[NumberOfPoints - 1]).V;
                ((ICAMPoint)_Points[0]).A = ((ICAMPoint)_Points[NumberOfPoints - 1]).A;
                ((ICAMPoint)_Points[0]).J = ((ICAMPoint)_Points[NumberOfPoints - 1]).J;
                ((ICAMSegment)_Segments[0]).SetPoints((ICAMPoint)_Points[0], (ICAMPoint)_Points[1]);
            }

            // Once past the index check, the result is true whatever the SetPoints calls returned.
            return true;
        }

        /// <summary>
        /// An unknown pOrig gives index -1, which the range check turns into false.
        /// </summary>
        public bool ModifyPoint(ICAMPoint pOrig, ICAMPoint pNew)
        {
            return ModifyPoint(GetIndexOfPoint(pOrig), pNew);
        }

        /// <summary>
        /// Replaces segment n and updates the editability flags of its two end points. A point's Y,
        /// V, A or J stays editable only when neither the new segment nor the old neighbouring
        /// segment on the point's other side determines it. Both end points then pass through
        /// ModifyPoint, so clamping and re-linking run for them. Returns false for an invalid
        /// index.
        /// </summary>
        public Boolean ModifySegment(int n, ICAMSegment segment)
        {
            if (n < 0 || n >= _Segments.Count) return false;

            if (_Points[n] is ICAMPoint2 && segment is ICAMSegment2)
            {
                // set flags for point editability, i.e. does the left segment and/or right segment determine y, v, a or j of this point
                ICAMSegment2 leftSegmentNew = (ICAMSegment2)segment;
                ICAMPoint2 pStart = (ICAMPoint2)_Points[n];
                // Example: if the new segment determines V and the left neighbour determines Y,
                // the start point loses Y and V editing but keeps A and J.
                bool bEditableY = leftSegmentNew.DeterminesY;
                bool bEditableV = leftSegmentNew.DeterminesV;
                bool bEditableA = leftSegmentNew.DeterminesA;
                bool bEditableJ = leftSegmentNew.DeterminesJ;
                ICAMSegment2 leftSegmentOld = null;
                if (n > 0 && _Segments[n - 1] is ICAMSegment2)
                {
                    leftSegmentOld = (ICAMSegment2) _Segments[n - 1];
                    bEditableY |= leftSegmentOld.DeterminesY;
                    bEditableV |= leftSegmentOld.DeterminesV;
                    bEditableA |= leftSegmentOld.DeterminesA;
                    bEditableJ |= leftSegmentOld.DeterminesJ;
                }
                pStart.IsYEditable = !bEditableY;
                pStart.IsVEditable = !bEditableV;
                pStart.IsAEditable = !bEditableA;
                pStart.IsJEditable = !bEditableJ;

                if (!_Points[n].Equals(pStart))
                {
                    segment.SetPoints(pStart, segment.EndPoint);
                    if (leftSegmentOld != null)
                        leftSegmentOld.SetPoints(leftSegmentOld.StartPoint, pStart);
                }
            }

            // Point n + 1 exists because a cam with N points has N - 1 segments, so every valid
            // segment index has an end point.
            if (_Points[n + 1] is ICAMPoint2 && segment is ICAMSegment2)
            {
                // set flags for point editability, i.e. does the left segment and/or right segment determine y, v, a or j of this point
                ICAMSegment2 rightSegmentNew = (ICAMSegment2)segment;
                ICAMPoint2 pEnd = (ICAMPoint2)_Points[n + 1];
                bool bEditableY = rightSegmentNew.DeterminesY;
                bool bEditableV = rightSegmentNew.DeterminesV;
                bool bEditableA = rightSegmentNew.DeterminesA;
                bool bEditableJ = rightSegmentNew.DeterminesJ;
                ICAMSegment2 rightSegmentOld = null;
                // The last segment has no right neighbour, so only the new segment decides the end
                // point's flags.
                if (n < _Segments.Count - 1 && _Segments[n + 1] is ICAMSegment2)
                {
                    rightSegmentOld = (ICAMSegment2) _Segments[n + 1];
                    bEditableY |= rightSegmentOld.DeterminesY;
                    bEditableV |= rightSegmentOld.DeterminesV;
                    bEditableA |= rightSegmentOld.DeterminesA;
                    bEditableJ |= rightSegmentOld.DeterminesJ;
                }
                pEnd.IsYEditable = !bEditableY;
                pEnd.IsVEditable = !bEditableV;
                pEnd.IsAEditable = !bEditableA;
                pEnd.IsJEditable = !bEditableJ;

                if (!_Points[n + 1].Equals(pEnd))
                {
                    segment.SetPoints(segment.StartPoint, pEnd);
                    if (rightSegmentOld != null)
                        rightSegmentOld.SetPoints(pEnd, rightSegmentOld.EndPoint);
                }
            }


            // The passed segment object takes the place of the old one at the same index.
            _Segments.RemoveAt(n);
            _Segments.Insert(n, segment);
            // Point n is handed to ModifyPoint unchanged; it is re-clamped there, and the segments
            // on both sides, including the new one, are re-linked.
            ModifyPoint(n, (CAMPoint) _Points[n]); 
            ModifyPoint(n + 1, (CAMPoint) _Points[n + 1]);
            return true;
        }

        /// <summary>
        /// Returns the static manager created by the first constructor call, shared by all cam
        /// objects.
        /// </summary>
        public ICAMSegmentManager CAMSegmentManager
        {
            get
            {
                return s_csm;
            }
        }

        /// <summary>
        /// iOrder 0 to 3 selects position, velocity, acceleration or jerk. Example: with the
        /// default mask 7, order 2 gives true and order 3 gives false.
        /// </summary>
        public bool GetContinuityRequirement(int iOrder)
        {
            return ((_ContinuityRequirements & (1 << iOrder)) != 0);

        }

        /// <summary>
        /// Sets or clears one bit. Example: turning on order 3 changes 7 into 15, and turning off
        /// order 0 changes 7 into 6.
        /// </summary>
        public void SetContinuityRequirement(int iOrder, bool value)
        {
            UInt32 i = 1;
            i <<= iOrder;
            if (value)
                _ContinuityRequirements |= i;
            else _ContinuityRequirements &= ~i;
        }

        /// <summary>
        /// Deletes a point, tappet or tappet track and returns whether anything was removed; null
        /// and other objects give false.
        /// </summary>
        public bool DeleteObject(object o)
        {
            if (o == null) return false;

            if (o is ICAMPoint)
            {
                ICAMPoint cp = (ICAMPoint) o;
                int iIndex = GetIndexOfPoint(cp);

                // Points must not be first or last
                if (iIndex <= 0 || iIndex == NumberOfPoints - 1)
					return false;

                // The two segments around the point are merged into one CAMSegPoly5 from the
                // previous point to the next. Example with points 0, 120, 240 and 360: deleting
                // 120 leaves one segment from 0 to 240 in front of the segment 240..360.
                ICAMSegment s = new CAMSegPoly5((ICAMPoint) _Points[iIndex - 1], (ICAMPoint) _Points[iIndex + 1]);

                _Points.RemoveAt(iIndex);
                // Segments are removed from the higher index first, so iIndex - 1 still addresses
                // the left segment.
                _Segments.RemoveAt(iIndex);
                _Segments.RemoveAt(iIndex - 1);

                _Segments.Insert(iIndex - 1, s);
                return true;
            }

            if (o is ICAMTappet)
            {
                ICAMTappet cp = (ICAMTappet)o;
                // Only the first track containing the tappet is changed; a track left empty is
                // then deleted through the ICAMTappetTrack branch.
                foreach (ICAMTappetTrack tt in _TappetTracks)
                {
                    if (tt.GetIndexOfTappet(cp) != -1)
                    {
                        tt.DeleteTappet(cp);
                        if (tt.NumberOfTappets == 0) DeleteObject(tt);
                        return true;
                    }
                }
            }
            else if (o is ICAMTappetTrack)
            {
                // ArrayList.Remove matches by Equals, and the result is true whether or not the
                // track was in the list.
                _TappetTracks.Remove(o);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the extremes over all segments, starting from 1e10 or -1e10, so with no segments
        /// these start values are returned. Every segment must implement ICAMSegment2, because
        /// foreach casts each element to it; the acceleration and jerk properties below scan the
        /// same way.
        /// </summary>
        public double MinVelocity
        {
            get
            {
                double d = 1.0e10;
                foreach (ICAMSegment2 cs in _Segments)
                {
                    d = Math.Min(d, cs.MinV);
                }
                return d;
            }
        }

        public double MaxVelocity
        {
            get
            {
                double d = -1.0e10;
                foreach (ICAMSegment2 cs in _Segments)
                {
                    d = Math.Max(d, cs.MaxV);
                }
                return d;
            }
        }

        public double MinAcceleration
        {
            get
            {
                double d = 1.0e10;
                foreach (ICAMSegment2 cs in _Segments)
                {
                    d = Math.Min(d, cs.MinA);
                }
                return d;
            }
        }

        public double MaxAcceleration
        {
            get
            {
                double d = -1.0e10;
                foreach (ICAMSegment2 cs in _Segments)
                {
                    d = Math.Max(d, cs.MaxA);
                }
                return d;
            }
        }

        public double MinJerk
        {
            get
            {
                double d = 1.0e10;
                foreach (ICAMSegment2 cs in _Segments)
                {
                    d = Math.Min(d, cs.MinJ);
                }
                return d;
            }
        }

        public double MaxJerk
        {
            get
            {
                double d = -1.0e10;
                foreach (ICAMSegment2 cs in _Segments)
                {
                    d = Math.Max(d, cs.MaxJ);
                }
                return d;
            }
        }

        public int NumberOfTappetTracks
        {
            get { return _TappetTracks.Count; }
        }

        /// <summary>
        /// Returns null for indexes outside 0..count-1.
        /// </summary>
        public ICAMTappetTrack GetTappetTrack(int n)
        {
            if (n < 0 || n > NumberOfTappetTracks - 1) return null;
            return (ICAMTappetTrack) _TappetTracks[n];
        }

        /// <summary>
        /// Returns the first track with the given ID, or null.
        /// </summary>
        public ICAMTappetTrack GetTappetTrackByID(int iID)
        {
            foreach (ICAMTappetTrack t in _TappetTracks)
            {
                if (t.ID == iID) return t;
            }
            return null;
        }

        /// <summary>
        /// Removes the first track with that ID; returning right after Remove stops the enumeration
        /// before the changed list is read again.
        /// </summary>
        public bool DeleteTappetTrack(int iID)
        {
            foreach (ICAMTappetTrack t in _TappetTracks)
            {
                if (t.ID == iID)
                {
                    _TappetTracks.Remove(t);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps track IDs unique by rejecting an ID that is already in use with false.
        /// </summary>
        public bool AppendTappetTrack(int iID)
        {
            if (GetTappetTrackByID(iID) != null) return false;

            _TappetTracks.Add(new CAMTappetTrack(iID));
            return true;
        }

        #endregion
        #region ICAMObject2 Members

        /// <summary>
        /// Fixed capability answers: the properties dialog and exclude-from-build are offered,
        /// while external, system call, link always and compiler defines are not.
        /// </summary>
        public bool ShowPropertiesDialog
        {
            get { return true; }
        }

        public bool ExcludeFromBuildEnabled
        {
            get { return true; }
        }

        public bool ExternalEnabled
        {
            get { return false; }
        }

        public bool EnableSystemCallEnabled
        {
            get { return false; }
        }

        public bool LinkAlwaysEnabled
        {
            get { return false; }
        }

        public bool CompilerDefinesEnabled
        {
            get { return false; }
        }

        #endregion
        #region ICAMObject3 Members

        /// <summary>
        /// After clearing earlier cam messages, reports a warning at each joint where the left and
        /// right segments differ by more than _cEpsilon in a checked order. Non-periodic cams check
        /// only the inner points 1..N-2. Periodic cams also check point 0 with the last segment as
        /// its left side, which covers the joint between end and start.
        /// </summary>
        void CheckContinuity()
        {
            APEnvironment.MessageStorage.ClearMessages(CAMMessageCategory.Instance);
            // Starting at 1 skips the first point of a non-periodic cam, which has no left
            // segment.
            int iStartCheck = Periodic ? 0 : 1;
            for (int i = iStartCheck; i < NumberOfPoints - 1; i++)
            {
                ICAMPoint cp = GetPoint(i);
                ICAMSegment leftSegment;
                if (i == 0 && Periodic)
                    leftSegment = GetSegment(NumberOfSegments - 1);
                else
                    leftSegment = GetSegment(i - 1);

                ICAMSegment rightSegment = GetSegment(i);

                if ((_ContinuityRequirements & 0x01) > 0)
                {
                    double dy;
                    if (i == 0 && Periodic)
                    {
                        // Only the position is compared modulo the period, because the slave end
                        // of a periodic cam may lie whole periods above its start. Example with
                        // period 360: 360 at the end and 0 at the start give fmod 0, so no
                        // warning; a difference of -1 gives 359, turned into 1, so a warning.
                        dy = fmod(leftSegment.GetY(leftSegment.EndPoint.X) - rightSegment.GetY(rightSegment.StartPoint.X), _Period);
                        if(dy > _Period/2) dy = _Period - dy;
                    }
                    else 
                        dy = leftSegment.GetY(leftSegment.EndPoint.X) - rightSegment.GetY(rightSegment.StartPoint.X);

                    if(Math.Abs(dy) > _cEpsilon)
                    {
                        // The warning text shows the point's X and Y and the name of the quantity
                        // that does not match.
                        CAMMessage camMsgY = new CAMMessage(
                        String.Format(APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamContinuityError"), cp.X, cp.Y,
                                      APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamPosition")),
                        Severity.Warning);
                        APEnvironment.MessageStorage.AddMessage(CAMMessageCategory.Instance, camMsgY);
                    }
                }

                // Velocity, acceleration and jerk are compared directly, also at the periodic
                // joint.
                if ((_ContinuityRequirements & 0x02) > 0 && Math.Abs(leftSegment.GetV(leftSegment.EndPoint.X) -
                    rightSegment.GetV(rightSegment.StartPoint.X)) > _cEpsilon)
                {
                    CAMMessage camMsgV = new CAMMessage(
                    String.Format(APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamContinuityError"), cp.X, cp.Y,
                                  APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamVelocity")),
                    Severity.Warning);
                    APEnvironment.MessageStorage.AddMessage(CAMMessageCategory.Instance, camMsgV);
                }

                if ((_ContinuityRequirements & 0x04) > 0 && Math.Abs(leftSegment.GetA(leftSegment.EndPoint.X) -
                    rightSegment.GetA(rightSegment.StartPoint.X)) > _cEpsilon)
                {
                    CAMMessage camMsgA = new CAMMessage(
                    String.Format(APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamContinuityError"), cp.X, cp.Y,
                                  APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamAcceleration")),
                    Severity.Warning);
                    APEnvironment.MessageStorage.AddMessage(CAMMessageCategory.Instance, camMsgA);
                }

                if ((_ContinuityRequirements & 0x08) > 0 && Math.Abs(leftSegment.GetJ(leftSegment.EndPoint.X) -
                    rightSegment.GetJ(rightSegment.StartPoint.X)) > _cEpsilon)
                {
                    CAMMessage camMsgJ = new CAMMessage(
                    String.Format(APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamContinuityError"), cp.X, cp.Y,
                                  APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "CamJerk")),
                    Severity.Warning);
                    APEnvironment.MessageStorage.AddMessage(CAMMessageCategory.Instance, camMsgJ);
                }
            }
        }
        #endregion
        #region ISupportRefactoring Members

        /// <summary>
        /// Reads by reflection the TypeGuid attribute declared on this class.
        /// </summary>
        public static Guid TypeGuid
        {
            get
            {
                Attribute[] attrs = (Attribute[])typeof(CAMObject).GetCustomAttributes(typeof(TypeGuidAttribute), false);
                return ((TypeGuidAttribute)attrs[0]).Guid;
            }
        }

        /// <summary>
        /// With a meta object, the cam takes part in refactoring as a language model provider,
        /// identified by the object GUID and name; without one it reports no context.
        /// </summary>
        public RefactoringContextType GetRefactoringContext(out Guid signatureGuid, out string stDescription)
        {
            if (MetaObject != null)
            {
                signatureGuid = MetaObject.ObjectGuid;
                stDescription = MetaObject.Name;
                return RefactoringContextType.LANGUAGEMODELPROVIDER;
            }
            signatureGuid = Guid.Empty;
            stDescription = "";
            return RefactoringContextType.None;        
        }

        /// <summary>
        /// Only the three rename operations are supported, and only while a meta object is
        /// assigned.
        /// </summary>
        public bool Supports(Type operation)
        {
            return (typeof(IRefactoringRenameLanguageModelProvidingObjectOperation).IsAssignableFrom(operation)
                || typeof(IRefactoringRenameSignatureOperation).IsAssignableFrom(operation)
                || typeof(IRefactoringRenameVariableOperation).IsAssignableFrom(operation))
                && MetaObject != null;
        }

        public bool Perform(RefactoringExecutionPerformerEventArgs refactoringEvent, ICrossRefCollection crossReferences)
        {
            return false; // nothing to do here, crossreferences to this object don't have to be changed
        }

        #endregion
    }
}
