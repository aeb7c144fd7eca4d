using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using QUAVORIX.Core.Debug;

namespace QUAVORIX.Admin
{
	public class TablePolygon
	{
		/// <summary>
		/// Outline of the given rectangles with nothing moving, added or skipped; whether the
		/// outline is valid is not reported.
		/// </summary>
		public static System.Drawing.Point[] GetPolygon(List<ImageRectangle> imageRectangles)
		{
			bool
				invalidPolyon;

			return GetPolygon(out invalidPolyon, null, System.Drawing.Rectangle.Empty, null, imageRectangles);
		}

		/// <summary>
		/// Returns the closed outline as corner points with the first point repeated at the end.
		/// invalidPolygon is set when no next corner can be found; the array returned then is
		/// incomplete.
		/// </summary>
		public static System.Drawing.Point[] GetPolygon(out bool invalidPolygon, ImageRectangle movingImageRect, System.Drawing.Rectangle newRectangle, ImageRectangle skipImageRect, List<ImageRectangle> imageRectangles)
		{
			invalidPolygon = false;

			Hashtable
				ht = new Hashtable();

			int
				count = imageRectangles.Count;

			// A zero or negative width means there is no new rectangle to add.
			if(movingImageRect == null && newRectangle.Width > 0)
				count++;

			for(int i = 0; i < count; i++)
			{
				Rectangle
					rect;

				// The extra pass, only present when newRectangle has a width and nothing is moving,
				// handles the newly added rectangle.
				if(i == imageRectangles.Count)
					rect = newRectangle;
				else
				{
					if(imageRectangles[i] == skipImageRect)
						continue;

					rect = imageRectangles[i].Rect;

					// The moving piece is counted at its new position rather than its stored one.
					if(movingImageRect != null && movingImageRect == imageRectangles[i])
						rect = newRectangle;
				}

				// top left
				Point
					pt = new Point(rect.Left, rect.Top);

				AddPointToHashTable(ht, pt);

				// top right
				pt = new Point(rect.Right, rect.Top);

				AddPointToHashTable(ht, pt);

				// bottom right
				pt = new Point(rect.Right, rect.Bottom);

				AddPointToHashTable(ht, pt);

				// bottom left
				pt = new Point(rect.Left, rect.Bottom);

				AddPointToHashTable(ht, pt);
			}  // for all images

			// Remove points which are no vertex
			ArrayList
				workPointsToRemove = new ArrayList();

			IDictionaryEnumerator
				enumerator = ht.GetEnumerator();

			while(enumerator.MoveNext())
			{
				int
					cnt = (int)enumerator.Value;

				// A corner shared by exactly two rectangles lies on an inner seam or a straight
				// outer edge, and one inside four or more touching rectangles is interior; only
				// counts 1 and 3 are kept as outline corners.
				if(cnt >= 4 || cnt == 2)
					workPointsToRemove.Add(enumerator.Key);
			}  // while

			for(int i = 0; i < workPointsToRemove.Count; i++)
				ht.Remove(workPointsToRemove[i]);

			// Create points array
			System.Drawing.Point[]
				polygonArray = new System.Drawing.Point[ht.Count + 1];

			List<WorkPoint>
				workPoints = new List<WorkPoint>();

			// Copy the points to the working points array
			foreach(Point pt in ht.Keys)
			{
				WorkPoint
					wp;

				wp.Point = pt;
				wp.Count = (int)ht[pt];

				workPoints.Add(wp);
			}  // foreach

			// Happens when every corner was removed as inner, for example with no rectangles at
			// all, or with only a zero-width new rectangle.
			if(workPoints.Count == 0)
				throw new InvalidOperationException("Empty working points array");

			int
				arrayCount = 0;

			Point
				firstPoint = workPoints[0].Point,
				currPoint = firstPoint,
				prevPoint = Point.Empty;

			// Get the first working point
			RemoveWorkPoint(workPoints, firstPoint);

			polygonArray[arrayCount++] = firstPoint;

			// Each pass takes one point off the working list, so the walk ends after ht.Count - 1
			// steps unless a step fails.
			for(int i = 1; workPoints.Count > 0; i++)
			{
				WorkPoint
					nextWorkPoint = GetNextWorkPoint(workPoints, currPoint, prevPoint, movingImageRect, newRectangle, imageRectangles);

				// A Count of zero marks "no next point"; real outline corners always have a count,
				// so a corner at (0,0) is still accepted.
				if(nextWorkPoint.Count == 0)
				{
					invalidPolygon = true;
					// The partly filled array is still returned; entries after the last visited
					// point stay Point.Empty.
					return polygonArray;
				}

				polygonArray[arrayCount++] = nextWorkPoint.Point;

				prevPoint = currPoint;
				currPoint = nextWorkPoint.Point;

				RemoveWorkPoint(workPoints, currPoint);
			}  // for all points

			polygonArray[arrayCount] = firstPoint;

			return polygonArray;
		}

		private static void DumpWorkingPoints(List<WorkPoint> workPoints)
		{
			Trace.Log("---- Working points dump ----");

			for(int i = 0; i < workPoints.Count; i++)
			{
				WorkPoint
					wp = workPoints[i];

				Trace.Log("P.{0} x,y: {1} {2}", i, wp.Point.X, wp.Point.Y);
			}  // for all points

			Trace.Log("++++ End working points dump ++++");
		}

		/// <summary>
		/// Adds a rectangle point to the hashtable. The hashtable is used
		/// to get the surrounding polygon of all table images. All points
		/// which appear 3 times (==> vertex) are the points of the surrounding
		/// polygon. All points which appear 2 times are the points on the
		/// inner sides of the polygon which we don't need.
		/// </summary>
		private static void AddPointToHashTable(Hashtable t, Point p)
		{
			int
				count = 1;

			// Counts how many rectangles have a corner at this point.
			if(t.Contains(p))
			{
				count = (int)t[p];
				count++;
			}

			t[p] = count;
		}

		private static void RemoveWorkPoint(List<WorkPoint> workPoints, Point point)
		{
			for(int i = 0; i < workPoints.Count; i++)
			{
				WorkPoint
					wp = workPoints[i];

				if(wp.Point == point)
				{
					// Only the first matching entry is removed; the points came from distinct
					// hashtable keys, so there is at most one.
					workPoints.Remove(wp);
					return;
				}
			}  // for all points
		}

		/// <summary>
		/// While there are still working points we select the next point from the
		/// working points to build the surrounding polygon.
		/// </summary>
		private static WorkPoint GetNextWorkPoint(List<WorkPoint> workPoints, Point currPoint, Point prevPoint, 
			ImageRectangle movingImageRect, Rectangle newRectangle, List<ImageRectangle> imageRectangles)
		{
			// If there is only one working point left - return it
			if(workPoints.Count == 1)
				return workPoints[0];
			
			// Determine the vertex with the same X or Y as currPoint, but not 
			// current or previous point
			List<WorkPoint>
				possibleWorkPoints = new List<WorkPoint>();

			for(int i = 0; i < workPoints.Count; i++)
			{
				WorkPoint
					wp = workPoints[i];

				if(wp.Point.X == currPoint.X || wp.Point.Y == currPoint.Y)
				{
					// A candidate sharing either coordinate with the previous point is excluded,
					// so the walk cannot step back along the edge it came from. The test uses the
					// X and Y values, not the point itself.
					if(wp.Point != currPoint && wp.Point.X != prevPoint.X && wp.Point.Y != prevPoint.Y)
						possibleWorkPoints.Add(wp);
				}  // if
			}  // for all points

			if(possibleWorkPoints.Count == 0)
				return new WorkPoint() { Point = System.Drawing.Point.Empty };

			if (possibleWorkPoints.Count == 1)
				return possibleWorkPoints[0];

			// We have more than one working point so we need to find 
			// the correct one
			for(int i = 0; i < possibleWorkPoints.Count;)
			{
				WorkPoint
					wp = possibleWorkPoints[i];

				// Draw a horizontal or vertical line from the current point to the
				// possible destination point. On this line there are includet some
				// points which are interresting for the surrounding polygon. We call
				// them hotspot points.
				//
				// By determining the emptyness of the hotspots we can distinguish the
				// correct destination point.

				int
					minX = 0,
					maxX = 0,
					minY = 0,
					maxY = 0;

				Point
					hotspot = Point.Empty;

				// X coordinate of the hotspot: the middle of the line
				if(wp.Point.X == currPoint.X)
				{
					hotspot.X = currPoint.X;
					minX = maxX = currPoint.X;
				}
				else
				{
					maxX = Math.Max(wp.Point.X, currPoint.X);
					minX = Math.Min(wp.Point.X, currPoint.X);
					// Integer division happens before the decimal cast, so Math.Round never
					// rounds: from X 10 to X 15 the hotspot X is 10 + 5/2 = 12.
					hotspot.X = minX + (int)Math.Round((decimal)((maxX - minX) / 2));
				}

				// Y coordinate of the hotspot: the middle of the line
				if(wp.Point.Y == currPoint.Y)
				{
					hotspot.Y = currPoint.Y;
					minY = maxY = currPoint.Y;
				}
				else
				{
					maxY = Math.Max(wp.Point.Y, currPoint.Y);
					minY = Math.Min(wp.Point.Y, currPoint.Y);
					hotspot.Y = minY + (int)Math.Round((decimal)((maxY - minY) / 2));
				}

				// Now find out if the hotspot is empty or not
				int
					hotCount = 0,
					imgCount = imageRectangles.Count;

				bool
					cornerPoint = false;

				// Unlike the corner collection, the new rectangle counts as an extra piece only
				// when nothing is moving; while moving it replaces the moving piece's rectangle
				// instead.
				if(movingImageRect == null && newRectangle.Width > 0)
					imgCount++;

				// The skipped rectangle is not left out here, so it still takes part in the
				// hotspot tests.
				for(int j = 0; j < imgCount; j++)
				{
					Rectangle
						r;

					if(j == imageRectangles.Count)
						r = newRectangle;
					else
					{
						r = imageRectangles[j].Rect;

						if(movingImageRect != null && movingImageRect == imageRectangles[j])
							r = newRectangle;
					}

					// best case: hotspot point is one of the surrounding rect points ==> correct destination point
					if(
						hotspot == new Point(r.Left, r.Top)
						|| hotspot == new Point(r.Right, r.Top)
						|| hotspot == new Point(r.Left, r.Bottom)
						|| hotspot == new Point(r.Right, r.Bottom)
						)
					{
						cornerPoint = true;
						hotCount = 1;  // indicator: make the point "correct"

						break;
					}

					// avarage case: hotspot point is within the surrounding rect ==> wrong destination point
					// -> decreasing the rect width and height for testing
					Rectangle
						tRect = new Rectangle(r.X, r.Y, r.Width, r.Height);

					// Shrunk by one on every side, Contains is true only for strictly inner
					// points, so a hotspot inside a piece rules the candidate out straight away.
					tRect.Inflate(-1, -1);

					// bad case: hotspot point is on the border of a surrounding rectangle
					// -> increasing the rect width and height for testing
					// ==> wrong destination point
					Rectangle
						tRect2 = new Rectangle(r.X, r.Y, r.Width, r.Height);

					// Grown by one on every side so a hotspot lying on the right or bottom edge
					// counts as on the border; Rectangle.Contains leaves out those edges.
					tRect2.Inflate(1, 1);

					if(tRect.Contains(hotspot))
					{
						hotCount = 2;
						break;
					}

					if(tRect2.Contains(hotspot))
						hotCount++;  // Increase this counter
				}  // for all images

				// A hotspot on exactly one border needs more checks: the points between current
				// and candidate are scanned for crossing inner areas.
				if(!cornerPoint && hotCount <= 1)
				{
					// The end points are dropped, so only the points strictly between current and
					// candidate are tested.
					if(minX == maxX)
					{
						minY++;
						maxY--;
					}
					else if(minY == maxY)
					{
						minX++;
						maxX--;
					}

					bool good = false;

					// determine all surrounding point of all inner points
					// these points may not have more than one vertex from the
					// surrounding polygon - otherweise we have a wrong destination point
					// found because it can way through a polygon
					for(int x = minX; !good && x <= maxX; x++)
					{
						for(int y = minY; !good && y <= maxY; y++)
						{
							Point
								ipt = new Point(x, y);

							int
								vertecies = 0;

							bool
								innerVertex = false;

							for(int j = 0; j < imgCount; j++)
							{
								WorkRectangle
									r;

								if(j == imageRectangles.Count)
									r = new WorkRectangle(newRectangle);
								else
								{
									r = imageRectangles[j].WorkRect;

									if(movingImageRect != null && movingImageRect == imageRectangles[j])
										r = new WorkRectangle(newRectangle);
								}

								if(IsVertex(ipt, r))
								{
									innerVertex = true;
									continue;  // skip
								}

								if(IsOnBorder(ipt, r))
									vertecies++;

								// Is vertex:
								//
								//  +----------+
								//  | rectangle|      x is here ==> vertex
								//  |          |
								//  |          |
								//  |          |
								//  |          |
								//  +----------+ x

								// Is on border:
								//
								//  +----------+        x marks an border point ==> vertex = 3
								//  | rectangle|        o marks an inner border point ==> no vertex
								//  |          |
								//  |        x o
								//  |          |
								//  |          |
								//  +----------+ o x o x

								//  +----------+
								//  | rectangle|        x marks an border point ==> vertex = 1
								//  |          |        o marks an inner border point ==> no vertex
								//  |          o
								//  |        x |
								//  |          |
								//  +----------+ x x x
							}  // for all rectangles

							// Meeting the borders of two or more pieces means the line goes
							// through where pieces join, not along the outline.
							if(vertecies > 1)
							{
								hotCount = 2;
								good = true;
							}
							else if(!innerVertex && vertecies == 0)
							{
								hotCount = 2;  // make it bad
								good = true;
							}
						}  // for all inner y points
					}  // for all inner x points
				}  // if point is not the border of a surrounding rectangle

				// The list shrinks in place, so i advances only when the candidate is kept.
				if(hotCount > 1)
					// second best case: hotspot point is on the border of more than one
					// surrounding rectangles ==> wrong destination point
					possibleWorkPoints.Remove(wp);
				else if(hotCount == 0)
					// worst case: hotspot is on no surrounding rectangle border ==> wrong destination point
					// (the destination point is wrong because then the computed surrounding polygon is wrong)
					possibleWorkPoints.Remove(wp);
				else
					i++;
			}  // for all possible points

			// Problem:
			//
			//     x--x
			//     |  |
			//  +--o--o--+
			//  |  |  |  |
			//  +--x--x--+
			//     |  |
			//     x--x
			//
			// Two vertecies have the same Y or X coordinates as the one we have starting from.
			// We can't distinguish between both points. 
			// Therefore we use another trick...
			// Check emptyness of the hotspots and chose the best point 
			// (wich is the one with the smallest distance to current point).
			//
			// This has to be done until we have only one possible working point left.

			if(possibleWorkPoints.Count == 0)
				return new WorkPoint() { Point = System.Drawing.Point.Empty };

			if(possibleWorkPoints.Count == 1)
				return possibleWorkPoints[0];

			double
				bestDistance = Double.MaxValue;  // distances cannot be longer than the double max value

			// Find the lowest distance
			for(int i = 0; i < possibleWorkPoints.Count; i++)
			{
				WorkPoint
					wp = possibleWorkPoints[i];

				double
					distance = Math.Sqrt(Math.Pow(wp.Point.X - currPoint.X, 2) + Math.Pow(wp.Point.Y - currPoint.Y, 2));

				// The distance is computed twice with the same formula, so the comparison below
				// keeps every candidate tied at the shortest distance.
				if(distance < bestDistance)
					bestDistance = distance;
			}  // fr all points

			// Remove all points with distances greater then bestDistance
			for(int i = 0; i < possibleWorkPoints.Count;)
			{
				WorkPoint
					wp = possibleWorkPoints[i];

				double
					distance = Math.Sqrt(Math.Pow(wp.Point.X - currPoint.X, 2) + Math.Pow(wp.Point.Y - currPoint.Y, 2));

				if(distance > bestDistance)
					possibleWorkPoints.Remove(wp);
				else
					i++;
			}  // for all points

			if(possibleWorkPoints.Count == 0)
				return new WorkPoint() { Point = System.Drawing.Point.Empty };

			if(possibleWorkPoints.Count == 1)
				return possibleWorkPoints[0];

			// Among tied candidates, a corner of a single rectangle (count 1) is preferred to a
			// corner where three rectangles meet.
			for(int i = 0; i < possibleWorkPoints.Count; i++)
			{
				if(possibleWorkPoints[i].Count == 1)
					return possibleWorkPoints[i];
			}

			return possibleWorkPoints[0];  // we don't know which vertex to chose now... doesn't matter
		}

		private static bool IsVertex(Point pt, WorkRectangle rect)
		{
			int
				x = pt.X,
				y = pt.Y,
				left = rect.Left,
				right = rect.Right,
				top = rect.Top,
				bottom = rect.Bottom;

			// top left vertex
			if(x == left && y == top)
				return true;

			// bottom left vertex
			if(x == left && y == bottom)
				return true;

			// top right vertex
			if(x == right && y == top)
				return true;

			// bottom right vertex
			if(x == right && y == bottom)
				return true;

			return false;
		}

		/// <summary>
		/// Edges are inclusive, so corners also count as on the border.
		/// </summary>
		private static bool IsOnBorder(Point pt, WorkRectangle rect)
		{
			int
				x = pt.X,
				y = pt.Y,
				left = rect.Left,
				right = rect.Right,
				top = rect.Top,
				bottom = rect.Bottom;

			if(y == top || y == bottom)
				if(x >= left && x <= right)
					return true;

			if(x == left || x == right)
				if(y >= top && y <= bottom)
					return true;

			return false;
		}

		private struct WorkPoint
		{
			public Point Point;
			public int Count;
		}
	}  // class TablePolygon
}  // namespace
