/*
 * Base node of a UI tree whose shown elements are mirrored as Unity GameObjects. Children are
 * attached with Add or the indexers. Once a node joins a tree with a UiRoot, AddToTree builds its
 * reactive properties: Show (its own flag AND its parent's), Z, opacity, size and position
 * layouters, and the world matrix, each derived from the parent's. Switching Show on runs SetUp,
 * which creates the GameObject and hooks the node into its parent's layouters; switching it off
 * runs TearDown, which undoes both. Subclasses plug in through NeedUnityObject, MakeComponents,
 * the natural sizes and the hide, mask and destroy hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.q.helpers;
using ui.q.types;
using ui.resolution;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using utils.lang;
using Object = UnityEngine.Object;

namespace ui.x.raw {
    public class XObj {
        /// <summary>
        /// Also used as the name of the GameObject created in SetUp.
        /// </summary>
        public readonly string Id;

        #region Attributes

        public readonly AAttr<double> X;
        public readonly AAttr<double> Y;
        public readonly AAttr<double> ScaleX;
        public readonly AAttr<double> ScaleY;
        public readonly AAttr<double> Angle;

        public readonly AAttr<double> Opacity;
        public readonly AAttr<int> Z;

        #endregion

        public readonly double PadL;
        public readonly double PadR;
        public readonly double PadT;
        public readonly double PadB;

        /// <summary>
        /// When set, objects added to this node go to the delegate instead of becoming children
        /// here.
        /// </summary>
        public XObj XDelegate;

        /// <summary>
        /// The visibility flag given to the constructor; Show combines it with the parent's Show.
        /// </summary>
        private readonly Prop<bool> _showLocal;
        protected Prop<bool> Show;
        protected XObj Parent;

        //Объект юнити. Создаётся при показе элемента. Уничтожается при скрытии
        private GameObject _gameObject;

        protected RectTransform Transform;
        /// <summary>
        /// True between SetUp and TearDown, that is, while the GameObject and the layout links
        /// exist.
        /// </summary>
        private bool _goInit;
        /// <summary>
        /// Set at the end of Destroy; afterwards SetUp, Add(XObj) and TryDestroy do nothing.
        /// </summary>
        private bool _destroyed;

        /// <summary>
        /// Absolute Z, opacity and world matrix, each built in CreateProperties from the parent's
        /// counterpart.
        /// </summary>
        protected Prop<int> RealZ;
        protected readonly U Width;
        protected readonly U Height;
        protected Prop<double> RealOpacity;
        private Prop<Mx> _localMx;
        protected Prop<Mx> WorldMx;
        
        /// <summary>
        /// Null until the node is attached to a tree through AddToTree.
        /// </summary>
        protected readonly AVar<UiRoot> Root = AVar<UiRoot>.New(null);
        protected List<XMask> Masks = new List<XMask>();


        private Layout _layout;
        private Anchor _anchor;
        protected Anchor _alignment;

        /// <summary>
        /// Size and position layouters; a parent's layouters collect its shown children's layouters
        /// as inputs and outputs.
        /// </summary>
        protected ALayouter<double> RealW;
        protected ALayouter<double> RealH;
        protected ALayouter<double> RealX;
        protected ALayouter<double> RealY;


        protected List<XObj> Children = new List<XObj>();

        /// <summary>
        /// Attached to this node when it joins a tree, or at once in Add if it already has a root.
        /// </summary>
        private readonly List<IDynamicNode> _dynamicNodes = new List<IDynamicNode>();

        public XObj(
            Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle,
            double opacity, int z, Anchor alignment, string id, XObj xDelegate = null
        ) {
            _showLocal = show;
            Width = width;
            Height = height;
            PadL = padL;
            PadR = padR;
            PadT = padT;
            PadB = padB;

            _layout = layout;
            _anchor = anchor;
            _alignment = alignment;

            X = AAttr<double>.New(x);
            Y = AAttr<double>.New(y);
            ScaleX = AAttr<double>.New(scaleX);
            ScaleY = AAttr<double>.New(scaleY);
            Angle = AAttr<double>.New(angle);

            Opacity = AAttr<double>.New(opacity);
            Z = AAttr<int>.New(z);

            Id = id;

            XDelegate = xDelegate;
        }

        public double ScreenX {
            get { return WorldMx == null ? 0 : WorldMx.Get().GetPos()[0]; }
        }

        public double ScreenY {
            // The Y component of the world position is returned with its sign flipped; both screen
            // coordinates are 0 before the node is in a tree.
            get { return WorldMx == null ? 0 : -WorldMx.Get().GetPos()[1]; }
        }

        /// <summary>
        /// Records the mask and pushes it down the whole subtree; the subclass hook runs now only
        /// if the GameObject exists, otherwise MakeComponents applies it later.
        /// </summary>
        public void MaskWith(XMask mask) {
            Masks.Add(mask);
            if (Masks.Count > 1) {
                Debug.Log("Masks " + Masks.Count);
            }
            if (_goInit) {
                AddMask();
            }
            foreach (var child in Children) {
                child.MaskWith(mask);
            }
        }

        protected virtual void AddMask() { }


        /// <summary>
        /// Guards against a second destroy, since Destroy itself has no such check.
        /// </summary>
        public void TryDestroy() {
            if (_destroyed) return;
            Destroy();
        }

        /// <summary>
        /// The order matters: TearDown unhooks from the parent's layouters while Parent is still
        /// set, then owned properties and dynamic nodes are destroyed, then the subtree, and only
        /// then the link to the parent.
        /// </summary>
        public void Destroy() {
            //Recursively destroy all children
            TearDown();
            Show?.Destroy();

            RealW?.Destroy();
            RealH?.Destroy();
            WorldMx?.Destroy();

            foreach (var dynamicNode in _dynamicNodes) {
                dynamicNode.Destroy();
            }

            OnDestroy();

            // Each child's Destroy removes it from this list through its Parent link, so the loop
            // ends with the list empty.
            while (Children.Count > 0) {
                Children[0].Destroy();
            }

            if (Parent != null) {
                Parent.Children.Remove(this);
            }
            Parent = null;
            _destroyed = true;
        }

        protected virtual void OnDestroy() { }

        protected virtual bool NeedUnityObject() {
            return false;
        }

        protected virtual void MakeComponents(GameObject gameObject) { }

        /// <summary>
        /// Repeated calls while shown, or any call after Destroy, do nothing.
        /// </summary>
        protected void SetUp() {
            if (_destroyed) {
                return;
            }
           
            if (_goInit) {
                return;
            }

            if (NeedUnityObject()) {
                _gameObject = new GameObject(Id);
                Transform = _gameObject.AddComponent<RectTransform>();
                // UpdateZ is called with 0 here, with 1 when the real Z changes and with 2 on
                // teardown.
                Root.Get().UpdateZ(Transform, 0, 0);

                // Subclass components are added after the RectTransform exists and before
                // OnObjectShow makes the layout links.
                MakeComponents(_gameObject);
            }
            OnObjectShow();
            _goInit = true;
        }

        protected virtual void OnHide() { }

        /// <summary>
        /// Reverses SetUp, and does nothing if the node is not currently set up.
        /// </summary>
        private void TearDown() {
            if (!_goInit) {
                return;
            }

            if (NeedUnityObject()) {
                Root.Get().UpdateZ(Transform, 2, 0);
                Transform = null;

                OnHide();
            }
            OnObjectHide();
            // Object.Destroy cannot be used outside play mode, so the editor path destroys
            // immediately.
            if (Application.isPlaying) {
                Object.Destroy(_gameObject);
            } else {
                Object.DestroyImmediate(_gameObject);
            }
            _goInit = false;
        }

        public void Add(XObj other) {
            if (other == null) {
                return;
            }
            if (_destroyed || other._destroyed) {
                return;
            }
            AddInternal(other);
        }

        /// <summary>
        /// Only reached from AddInternal or from a parent's AddToTree, so Parent is always set
        /// here. Properties are built top-down because each child reads its parent's.
        /// </summary>
        private void AddToTree(UiRoot root) {
            Root.Set(root);

            // Besides combining the flags, the function shows or hides the node: true runs SetUp
            // and false runs TearDown.
            Show = AFunc<bool>.Of<bool, bool>(_showLocal, Parent.Show, (a, b) => {
                bool go = a && b;
                if (go) {
                    SetUp();
                } else {
                    TearDown();
                }
                return go;
            });
            CreateProperties();

            foreach (var child in Children) {
                child.AddToTree(root);
            }

            // Dynamic nodes receive the combined Show, so they follow the visibility of the whole
            // parent chain.
            foreach (var dynamicNode in _dynamicNodes) {
                dynamicNode.AttachToParent(this, Show);
            }
        }

        protected virtual void CreateProperties() {
            RealZ = AFunc<int>.Of<int, int>(Z, Parent.RealZ, (z, parentZ) => {
                // A z from -100 to 100 is relative to the parent and any other value is absolute:
                // parent 5 with z 3 gives 8, while z 150 stays 150.
                int realZ = z < -100 || z > 100 ? z : parentZ + z;
                if (NeedUnityObject() && !_destroyed) {
                    Root.Get().UpdateZ(Transform, 1, realZ);
                }
                return realZ;
            });
            RealZ.UpdateOn(Show);

            // Opacity multiplies down the tree, so 0.5 under a parent at 0.5 gives 0.25.
            RealOpacity = AFunc<double>.Of<double, double>(Parent.RealOpacity, Opacity, (a, b) => a * b);
            RealOpacity.UpdateOn(Show);

            // The layout must exist before _localMx, which reads RealX and RealY.
            CreateLayout();

            _localMx = AFunc<Mx>.Of<double, double, double, double, double>(RealX, RealY, ScaleX, ScaleY, Angle, Mx.Of);
            _localMx.UpdateOn(Show);

            // The local matrix multiplied by the parent's world matrix gives this node's world
            // matrix.
            WorldMx = AFunc<Mx>.Of<Mx, Mx>(_localMx, Parent.WorldMx, (local, world) => local.Mul(world));
            WorldMx.UpdateOn(Show);

            if (NeedUnityObject()) {
                // Positions and sizes are in layout units; multiplying by Ui.Scale turns them into
                // Transform units.
                WorldMx.MapAction(mx => Transform.localPosition = mx.GetPos() * (float) Ui.Scale);
                WorldMx.MapAction(mx => Transform.localScale = mx.GetScale());
                WorldMx.MapAction(mx => Transform.localEulerAngles = new Vector3(0, 0, (float) mx.GetAngle()));
                AFunc<Vector2>.Of<double, double>(RealW, RealH, (w, h) => {
                    return new Vector2((float) w, (float) h);
                }).MapAction(v => { Transform.sizeDelta = v * (float) Ui.Scale; });
            }
        }

        public void SetDelegate(XObj xDelegate) {
            XDelegate = xDelegate;
        }

        /// <summary>
        /// Builder form: node[a, b] adds both and returns node, so trees can be written as nested
        /// expressions.
        /// </summary>
        public XObj this[params XObj[] nodes] {
            get {
                Add(nodes);
                return this;
            }
        }

        public XObj Add(params XObj[] nodes) {
            if (nodes != null) {
                foreach (var node in nodes) {
                    AddInternal(node);
                }
            }
            return this;
        }

        public XObj this[IDynamicNode r] {
            get { return Add(r); }
        }

        public XObj Add(IDynamicNode r) {
            _dynamicNodes.Add(r);
            // Before the node is in a tree, the dynamic node is only recorded and AddToTree
            // attaches it later.
            if (Root.Get() != null) {
                r.AttachToParent(this, Show);
            }
            return this;
        }

        protected void AddInternal(XObj other) {
            if (XDelegate != null) {
                XDelegate.AddInternal(other);
                return;
            }


            if (other == null) {
                return;
            }

            if (other == this) {
                throw new InvalidOperationException("Cannot add an object to itself");
            }

            Children.Add(other);
            // A new child takes on every mask of its new parent, applied through its whole
            // subtree.
            foreach (var mask in Masks) {
                other.MaskWith(mask);
            }
            other.Parent = this;

            // If this node is not rooted yet, the child is wired later, when an ancestor's
            // AddToTree recurses into it.
            if (Root.Get() != null) {
                other.AddToTree(Root.Get());
            }
        }

        /// <summary>
        /// A block child feeds its parent's layout: a parent-sized dimension becomes an output the
        /// parent sets, and any other dimension becomes an input the parent can measure. Width and
        /// X, and height and Y, are also paired in the parent's RealX and RealY, so CalcX and CalcY
        /// see matching lists.
        /// </summary>
        private void OnObjectShow() {
            if (_layout == Layout.Block) {
                if (Width.IsParent()) {
                    Parent.RealW.AddOutput(RealW);
                } else {
                    Parent.RealW.AddInput(RealW);
                }

                if (Height.IsParent()) {
                    Parent.RealH.AddOutput(RealH);
                } else {
                    Parent.RealH.AddInput(RealH);
                }


                Parent.RealX.AddInput(RealW);
                Parent.RealX.AddOutput(RealX);

                Parent.RealY.AddInput(RealH);
                Parent.RealY.AddOutput(RealY);

                FixRealXyOrder();
            } else {
                // A non-block child keeps its own anchored position, and only its parent-sized
                // dimensions are linked.
                if (Width.IsParent()) {
                    Parent.RealW.AddFixedOutput(RealW);
                }
                if (Height.IsParent()) {
                    Parent.RealH.AddFixedOutput(RealH);
                }
            }
        }

        /// <summary>
        /// CalcX and CalcY pair inputs and outputs by list index, so both lists are sorted by the
        /// child's place in Parent.Children; this keeps each child's width with its own X even when
        /// children are shown out of order.
        /// </summary>
        private void FixRealXyOrder() {
            List<XObj> parentChildren = Parent.Children;
            Parent.RealX.FixOrder(
                input => parentChildren.FindIndex(i => i.RealW == input),
                output => parentChildren.FindIndex(i => i.RealX == output)
                );
            Parent.RealY.FixOrder(
                input => parentChildren.FindIndex(i => i.RealH == input),
                output => parentChildren.FindIndex(i => i.RealY == output)
                );
        }

        /// <summary>
        /// Undoes exactly what OnObjectShow linked; it runs from TearDown while Parent is still
        /// set.
        /// </summary>
        private void OnObjectHide() {
            if (_layout == Layout.Block) {
                if (Width.IsParent()) {
                    Parent.RealW.RemoveOutput(RealW);
                } else {
                    Parent.RealW.RemoveInput(RealW);
                }

                if (Height.IsParent()) {
                    Parent.RealH.RemoveOutput(RealH);
                } else {
                    Parent.RealH.RemoveInput(RealH);
                }

                Parent.RealX.RemoveInput(RealW);
                Parent.RealX.RemoveOutput(RealX);

                Parent.RealY.RemoveInput(RealH);
                Parent.RealY.RemoveOutput(RealY);
            } else {
                if (Width.IsParent()) {
                    Parent.RealW.RemoveFixedOutput(RealW);
                }
                if (Height.IsParent()) {
                    Parent.RealH.RemoveFixedOutput(RealH);
                }
            }
        }

        /// <summary>
        /// A numeric size is fixed and a default size follows the subclass's natural size.
        /// Content-sized and parent-sized dimensions are left to CalcWidth and CalcHeight of this
        /// node and its parent.
        /// </summary>
        private void CreateLayout() {
            RealW = new ALayouter<double>(CalcWidth);
            if (Width.IsNumeric()) {
                RealW.Set(Width);
            } else if (Width.IsDefault()) {
                RealW.Listen(GetNaturalWidth());
            }
            Parent.RealW.Watch(Show);
            RealW.UpdateOn(Show);

            RealH = new ALayouter<double>(CalcHeight);
            if (Height.IsNumeric()) {
                RealH.Set(Height);
            } else if (Height.IsDefault()) {
                RealH.Listen(GetNaturalHeight());
            }
            Parent.RealH.Watch(Show);
            RealH.UpdateOn(Show);


            if (_layout == Layout.Block) {
                RealX = new ALayouter<double>(CalcX);
                // The X layouter takes this node's own width as its value, which CalcX receives as
                // thisW.
                RealX.SetThisParent(RealW);
                RealY = new ALayouter<double>(CalcY);
                RealY.SetThisParent(RealH);
            } else {
                // For a non-block node, the anchor turns X into a center offset within the parent:
                // a parent of 100, a child of 20 and x 5 give -35 for left, 35 for right and 5
                // otherwise.
                var positionXMap = AFunc<double>.Of<double, double, double>(Parent.RealW, RealW, X, (parent, child, x) => {
                    double r = 0;
                    if (_anchor.IsLeft()) {
                        r = (child - parent) / 2 + x;
                    } else if (_anchor.IsRight()) {
                        r = (parent - child) / 2 - x;
                    } else {
                        r = x;
                    }
                    RealX.Set(r);
                    return r;
                });
                RealX = new ALayouter<double>(CalcX);
                RealX.SetThisParent(RealW);
                RealX.Watch(positionXMap);

                // The same rule applies vertically: top uses (child - parent) / 2 + y and bottom
                // uses (parent - child) / 2 - y.
                var positionYMap = AFunc<double>.Of<double, double, double>(Parent.RealH, RealH, Y, (parent, child, y) => {
                    double r = 0;
                    if (_anchor.IsTop()) {
                        r = (child - parent) / 2 + y;
                    } else if (_anchor.IsBottom()) {
                        r = (parent - child) / 2 - y;
                    } else {
                        r = y;
                    }
                    RealY.Set(r);
                    return r;
                });
                RealY = new ALayouter<double>(CalcY);
                RealY.SetThisParent(RealH);
                RealY.Watch(positionYMap);
            }
        }

        /// <summary>
        /// Only subclasses with an intrinsic size override these; a default width or height on any
        /// other element throws when the layout is built.
        /// </summary>
        protected virtual Prop<double> GetNaturalWidth() {
            throw new InvalidOperationException("Element doesn't have default width");
        }

        protected virtual Prop<double> GetNaturalHeight() {
            throw new InvalidOperationException("Element doesn't have default width");
        }

        /// <summary>
        /// Content width is the widest input plus the horizontal padding, or 0 plus padding with no
        /// inputs: pads of 5 and 5 with children of 30 and 40 give 50. Parent-sized children then
        /// receive the inner width, here 40.
        /// </summary>
        protected virtual void CalcWidth(ALayouter<double> thisValue, List<ALayouter<double>> inputs, List<ALayouter<double>> outputs) {
            if (Width.IsContent()) {
                thisValue.Set(PadL + PadR + inputs.Select(v => v.Get()).MaxWithInitial(0));
            }
            foreach (var output in outputs) {
                output.Set(thisValue.Get() - PadL - PadR);
            }
        }

        protected virtual void CalcHeight(ALayouter<double> thisValue, List<ALayouter<double>> inputs, List<ALayouter<double>> outputs) {
            if (Height.IsContent()) {
                thisValue.Set(PadT + PadB + inputs.Select(v => v.Get()).MaxWithInitial(0));
            }

            foreach (var output in outputs) {
                output.Set(thisValue.Get() - PadT - PadB);
            }
        }

        /// <summary>
        /// Places each child's center: left alignment gives -W/2 + PadL + childW/2, so W 100, PadL
        /// 10 and a child of 20 give -30. Right alignment mirrors this, and any other alignment
        /// puts every child at (PadL - PadR) / 2.
        /// </summary>
        protected virtual void CalcX(ALayouter<double> thisW, List<ALayouter<double>> childW, List<ALayouter<double>> childX) {
            if (_alignment.IsLeft()) {
                for (int index = 0; index < childX.Count; index++) {
                    childX[index].Set(-thisW.Get() / 2.0 + PadL + (childW[index].Get() / 2.0));
                }
            } else if (_alignment.IsRight()) {
                for (int index = 0; index < childX.Count; index++) {
                    childX[index].Set(thisW.Get() / 2.0 - PadR - (childW[index].Get() / 2.0));
                }
            } else {
                double offset = (PadL - PadR) / 2;
                foreach (var c in childX) {
                    c.Set(offset);
                }
            }
        }

        /// <summary>
        /// Works like CalcX on the vertical axis, using PadT, PadB and top or bottom alignment.
        /// </summary>
        protected virtual void CalcY(ALayouter<double> thisH, List<ALayouter<double>> childH, List<ALayouter<double>> childY) {
            if (_alignment.IsTop()) {
                for (int index = 0; index < childY.Count; index++) {
                    childY[index].Set(-thisH.Get() / 2.0 + PadT + (childH[index].Get() / 2.0));
                }
            } else if (_alignment.IsBottom()) {
                for (int index = 0; index < childY.Count; index++) {
                    childY[index].Set(thisH.Get() / 2.0 - PadB - (childH[index].Get() / 2.0));
                }
            } else {
                double offset = (PadT - PadB) / 2;
                foreach (var c in childY) {
                    c.Set(offset);
                }
            }
        }
    }
}
