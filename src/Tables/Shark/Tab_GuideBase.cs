/*
 * Row type holding layout and flow values for a guide entry. These are arrow, dialog and
 * fake-object positions as float pairs with mirror flags, an arrow rotation, a background alpha, a
 * mask offset rectangle, skip, finish and retry flags, a live time, a next id, string params,
 * sound and text ids, and a UI name and type. Id comes from GetId(), and the other thirty
 * properties are read in declaration order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuideBase : TableRow<Tab_GuideBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public bool ArrowMirror { get; private set; }
        public float ArrowPosX { get; private set; }
        public float ArrowPosY { get; private set; }
        public float ArrowRotate { get; private set; }
        public float BgAlpha { get; private set; }
        public bool CanSkip { get; private set; }
        public bool DialogMirror { get; private set; }
        public float DialogPosX { get; private set; }
        public float DialogPosY { get; private set; }
        public bool FakeMirror { get; private set; }
        public int FakeObjectID { get; private set; }
        public float FakePosX { get; private set; }
        public float FakePosY { get; private set; }
        public bool FinishGuide { get; private set; }
        public bool FinishOnSkip { get; private set; }
        public bool IsInfoGuide { get; private set; }
        /// <summary>
        /// IsShowArrow is an int, not a bool, and is read with ReadInt; changing its type means
        /// changing that read as well.
        /// </summary>
        public int IsShowArrow { get; private set; }
        public bool IsShowDialog { get; private set; }
        public int LiveTime { get; private set; }
        public int MaskOffHeight { get; private set; }
        public int MaskOffWidth { get; private set; }
        public float MaskOffX { get; private set; }
        public float MaskOffY { get; private set; }
        public bool NeedRetry { get; private set; }
        public int NextID { get; private set; }
        public List<string> ParamList { get; private set; }
        public int SoundID { get; private set; }
        public int TextID { get; private set; }
        public string UIName { get; private set; }
        public int UIType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Many consecutive columns share a type, such as the arrow, dialog and fake position
            // floats. Reordering these reads would bind values to the wrong properties without any
            // type mismatch.
            ArrowMirror = line.ReadBool();
            ArrowPosX = line.ReadFloat();
            ArrowPosY = line.ReadFloat();
            ArrowRotate = line.ReadFloat();
            BgAlpha = line.ReadFloat();
            CanSkip = line.ReadBool();
            DialogMirror = line.ReadBool();
            DialogPosX = line.ReadFloat();
            DialogPosY = line.ReadFloat();
            FakeMirror = line.ReadBool();
            FakeObjectID = line.ReadInt();
            FakePosX = line.ReadFloat();
            FakePosY = line.ReadFloat();
            FinishGuide = line.ReadBool();
            FinishOnSkip = line.ReadBool();
            IsInfoGuide = line.ReadBool();
            IsShowArrow = line.ReadInt();
            IsShowDialog = line.ReadBool();
            LiveTime = line.ReadInt();
            // MaskOffHeight and MaskOffWidth are ints while MaskOffX and MaskOffY are floats, and
            // height is read before width.
            MaskOffHeight = line.ReadInt();
            MaskOffWidth = line.ReadInt();
            MaskOffX = line.ReadFloat();
            MaskOffY = line.ReadFloat();
            NeedRetry = line.ReadBool();
            NextID = line.ReadInt();
            // ParamList here is a list of strings, unlike the int ParamList in the other rows.
            ParamList = line.ReadList(line.ReadString);
            SoundID = line.ReadInt();
            TextID = line.ReadInt();
            UIName = line.ReadString();
            UIType = line.ReadInt();
        }
    }
}
