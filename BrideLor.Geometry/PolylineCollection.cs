/*
 * Stores Polyline objects in a CollectionBase and acts as one geometric object over them. OnInsert
 * and OnValidate accept Polyline or any subclass, whereas OnRemove and OnSet demand the exact
 * Polyline type. Distance and ClosestPoint take the minimum over the members, starting from a -1
 * marker. GravityCenter weights each member's own length-weighted centre by that member's length,
 * and BoundingBox unions the member boxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BrideLor.Geometry
{
    /// <summary>
    /// Une PolylineCollection est une collection de polylignes
    /// </summary>
    public class PolylineCollection : CollectionBase, IGeometricObject
    {
        #region Propriétés

        public Polyline this[int Index]
        {
            get
            {
                return (Polyline)this.List[Index];
            }
            
            // Assignment goes through OnValidate and OnSet, so the new value must be exactly a
            // Polyline.
            set
            {
                this.List[Index] = value;
            }
        }
        public void Add(Polyline Polyline)
        {
            this.List.Add(Polyline);
        }

        /// <summary>
        /// Each member goes through Add and is validated. Passing this same collection makes the
        /// enumeration see its own change and throw InvalidOperationException.
        /// </summary>
        public void AddRange(PolylineCollection Polylines)
        {
            foreach (Polyline p in Polylines)
            {
                this.Add(p);
            }
        }

        public void Insert(int Index, Polyline Polyline)
        {
            this.List.Insert(Index, Polyline);
        }

        public void Remove(int Index)
        {
            this.List.RemoveAt(Index);
        }

        /// <summary>
        /// CollectionBase raises ArgumentException when the polyline is not in the collection.
        /// </summary>
        public void Remove(Polyline Polyline)
        {
            this.List.Remove(Polyline);
        }

        public bool Contains(Polyline Polyline)
        {
            return this.List.Contains(Polyline);
        }

        public int IndexOf(Polyline Polyline)
        {
            return this.List.IndexOf(Polyline);
        }

        protected override void OnInsert(int Index, Object Value)
        {
            // The `is` test also admits subclasses of Polyline.
            if (!(Value is Polyline))
            {
                throw new ArgumentException("Value must be of type Polyline", Value.ToString ());
            }
            base.OnInsert(Index, Value);
        }
       
        protected override void OnRemove(int Index, Object Value)
        {
            // Exact type comparison here, unlike OnInsert and OnValidate.
            if (Value.GetType() != typeof(Polyline))
            {
                throw new ArgumentException("Value must be of type Polyline", Value.ToString());
            }
            base.OnRemove(Index, Value);
        }

        protected override void OnSet(int Index, Object OldValue, Object NewValue)
        {
            if (OldValue.GetType() != typeof(Polyline))
            {
                throw new ArgumentException("Value must be of type Polyline", OldValue.ToString());
            }
            if (NewValue.GetType() != typeof(Polyline))
            {
                throw new ArgumentException("Value must be of type Polyline", NewValue.ToString());
            }
            base.OnSet(Index, OldValue, NewValue);
        }



        protected override void OnValidate(Object Value)
        {
            if (!(Value is Polyline))
            {
                throw new ArgumentException("Value must be of type Polyline", Value.ToString ());
            }
            base.OnValidate(Value);
        }

        public GeometricObjectType GeometricType
        {
            get
            {
                return GeometricObjectType.PolylineCollection;
            }
        }

        #endregion

        #region Méthodes

        #region Distance
        public double Distance(Point Point)
        {
            // An empty collection returns -1.
            double distance = -1;
            foreach (Polyline Polyline in this)
            {
                double distPoly = Polyline.Distance(Point);
                if (distance < 0
                    ||
                    distPoly < distance)
                {
                    distance = distPoly;
                }
            }
            return (distance);
        }
        #endregion Distance

        #region ClosestPoint
        public Point ClosestPoint(Point Point)
        {
            // Stays null for an empty collection. On a tie, the earlier polyline is kept.
            Point ClosestPoint = null;
            double distance = -1;
            foreach (Polyline Polyline in this)
            {
                Point point = Polyline.ClosestPoint(Point);
                double closestPointDistance = Point.Distance(point);
                if (distance < 0 || closestPointDistance < distance)
                {
                    ClosestPoint = point;
                    distance = closestPointDistance;
                }
            }
            return ClosestPoint;
        }
        #endregion ClosestPoint

        #region GravityCenter
        public Point GravityCenter
        {
            get
            {
                double _xGravityCenter = 0;
                double _yGravityCenter = 0;
                double _length = 0;
                // Weighting each polyline's centre by its length is the same as weighting every
                // segment of the whole collection by its length. For example, length 2 centred at
                // (1,0) and length 6 centred at (5,0) give x = (2 + 30) / 8 = 4.
                foreach (Polyline polyline in this)
                {
                    double polylineLength = polyline.PolylineLength;
                    // An empty member polyline throws EmptyCollection here. A single-point member
                    // has a centre but contributes weight 0.
                    Point polylineGravityCenter = polyline.GravityCenter;
                    _xGravityCenter += polylineLength * polylineGravityCenter.X;
                    _yGravityCenter += polylineLength * polylineGravityCenter.Y;
                    _length += polylineLength;
                }
                // An empty collection, or one whose members all have zero length, has no weighted
                // centre.
                if (_length == 0)
                {
                    throw new Geometry.Exception( Reason.NoGravityCenter);
                }
                return new Point(_xGravityCenter / _length, _yGravityCenter / _length);
            }
        }
        #endregion GravityCenter
        #endregion

        #region BoundingBox
        public BoundingBox BoundingBox
        {
            get
            {
                // Starts from a default box and widens it with each polyline's box in turn.
                BoundingBox boundingBox = new BoundingBox();
                foreach (Polyline polyline in this)
                {
                    boundingBox.Union(polyline.BoundingBox);
                }
                return boundingBox;
            }
        }
        #endregion
    }
}
