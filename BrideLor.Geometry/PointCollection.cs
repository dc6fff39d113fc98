/*
 * Stores Point objects in a CollectionBase and exposes them through typed accessors and a typed
 * enumerator. The On* overrides reject anything whose runtime type is not exactly Point, so
 * subclasses of Point are refused as well. GravityCenter is the plain mean of the points, the
 * bounding box is built by BoundingBox from the whole collection, and DistanceToPolyline treats
 * the points as a chain of segments by copying them into a Polyline.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;

namespace BrideLor.Geometry
{
    public class PointCollection : CollectionBase, IEnumerable<Point>
    {
        #region Constructeur
        public PointCollection()
            : base()
        {
        }

        #endregion
        #region Propriétés
        public BoundingBox BoundingBox
        {
            get
            {
                return new BoundingBox(this);
            }
        }
        #region GravityCenter
        /// <summary>
        /// Calcule le centre de gravité des points de la collection
        /// </summary>
        public virtual Point GravityCenter
        {
            get
            {
                // Each coordinate is divided by Count before it is added, which sums to the mean.
                // For example, (0,0) and (2,4) give x = 0/2 + 2/2 = 1 and y = 2. An empty
                // collection never enters the loop and returns (0,0).
                double _xGravityCenter = 0;
                double _yGravityCenter = 0;
                foreach (Point point in this)
                {
                    _xGravityCenter += point.X / this.Count;
                    _yGravityCenter += point.Y / this.Count;
                }
                return new Point(_xGravityCenter, _yGravityCenter);
            }
        }
        #endregion
        #endregion

        public double DistanceToPolyline(Point Point)
        {
            // Measures to the segments joining consecutive points. With fewer than two points
            // there is no segment, and Polyline.Distance returns -1.
            Polyline Polyline = new Polyline(this);
            return Polyline.Distance(Point);
        }

        public void Add(Point point)
        {
            this.List.Add(point);
        }
        public void AddRange(PointCollection pc)
        {
            // InnerList is not routed through OnValidate or OnInsert, so the appended items skip
            // the type checks that Add applies.
            this.InnerList.AddRange(pc);
        }
        public void Remove(int Index)
        {
            this.List.RemoveAt(Index);
        }
        public Point Item(int Index)
        {
            return (Point)(List[Index]);
        }
        /// <summary>
        /// Without this attribute the indexer would be compiled under the default name Item and
        /// clash with the Item method.
        /// </summary>
        [IndexerName("ItemThis")]
        public Point this[int index]
        {
            get { return Item(index); }
        }

        public Point FirstPoint
        {
            get
            {
                // Throws ArgumentOutOfRangeException on an empty collection; LastPoint below does
                // the same.
                return (Point)List[0];
            }
        }
        public Point LastPoint
        {
            get
            {
                return (Point)List[List.Count - 1];
            }
        }
        public bool Contains(Point point)
        {
            return this.List.Contains(point);
        }
        public int IndexOf(Point point)
        {
            return this.List.IndexOf(point);
        }
        public void Insert(int index, Point point)
        {
            this.List.Insert(index, point);
        }
        protected override void OnInsert(int index, Object value)
        {
            // The exact-type test refuses subclasses of Point. A null value fails earlier, with a
            // NullReferenceException from GetType.
            if (value.GetType() != typeof(Point))
            {
                throw new ArgumentException("value must be of type BrideLor.Geometry.Point", value.ToString());
            }
            base.OnInsert(index, value);
        }
        protected override void OnRemove(int index, Object value)
        {
            if (value.GetType() != typeof(Point))
            {
                throw new ArgumentException("value must be of type BrideLor.Geometry.Point", value.ToString());
            }
            base.OnRemove(index, value);
        }
        protected override void OnSet(int index, Object oldValue, Object newValue)
        {
            if (oldValue.GetType() != typeof(Point))
            {
                throw new ArgumentException("value must be of type BrideLor.Geometry.Point", oldValue.ToString());
            }
            if (newValue.GetType() != typeof(Point))
            {
                throw new ArgumentException("value must be of type BrideLor.Geometry.Point", newValue.ToString());
            }
            base.OnSet(index, oldValue, newValue);
        }
        protected override void OnValidate(Object value)
        {
            if (value.GetType() != typeof(Point))
            {
                throw new ArgumentException("value must be of type BrideLor.Geometry.Point", value.ToString());
            }
            base.OnValidate(value);
        }

        /// <summary>
        /// Hides CollectionBase.GetEnumerator so that foreach over a PointCollection yields Point
        /// directly. Items are yielded lazily from List.
        /// </summary>
        public new IEnumerator<Point> GetEnumerator()
        {
            foreach (Point p in this.List)
            {
                yield return p;
            }
        }
    }
}
