/*
 * Finds a free spot for a width-by-height rectangle inside the islands that one archipelago type
 * can use. The constructor loads that type's global_obstacles definition and the squares of its
 * available islands once. search walks the definition's columns and lanes and asks getObstacle
 * about each candidate rectangle. getObstacle rejects rectangles outside the available squares or
 * the global obstacle area, then tests nearby map items. It caches each square's item bounds per
 * instance, so later probes and later searches reuse them.
 */
using haxe.lang;
using haxe.root;
using haxe.ds;
using haxe.ds._StringMap;
using haxe.root._DynamicMapBase;

namespace mimevel {
    public class LinearSearcher : HxObject {
        public string _archipelagoTypeId;
        /// <summary>
        /// Keyed by the column x as a string; each value maps a lane's start y, also a string, to
        /// that lane's height.
        /// </summary>
        public object _globalObstacles;
        public StringMap<object> _availableSquares;
        /// <summary>
        /// Item bounds per square index. Null is stored too, for squares with no storage entry
        /// under this archipelago type, so those squares are never looked up again.
        /// </summary>
        public IntMap<object> _itemsCache;

        public LinearSearcher(string archipelagoTypeId) {
            this._archipelagoTypeId = archipelagoTypeId;
            this._globalObstacles = globals.context.defs.searchProperty(new Array<object>(new object[] { "global_obstacles", archipelagoTypeId }));
            this._availableSquares = globals.context.map.getSquaresForIslands(globals.context.map.archipelagos.getAvailableIslands(archipelagoTypeId));
            this._itemsCache = new IntMap<object>();
        }

        /// <summary>
        /// Returns a new rect with h, w, x and y for the first free placement in key order. Returns
        /// null when there are no available squares, when no lane fits, or after 33000 probes.
        /// </summary>
        public virtual object search(int width, int height) {
            if (!Runtime.toBool(Runtime.callField(new StringMapKeyIterator<object>(this._availableSquares), "hasNext", 407283053, (Array)null))) {
                return null;
            }
            int attempts = 0;
            // Working rect: h and w stay fixed while x and y move. Fields are addressed by hash:
            // 104 h, 119 w, 120 x, 121 y.
            object r = new DynamicObject(new int[0], new object[0], new int[] { 104, 119, 120, 121 }, new double[] { height, width, 0d, 0d });
            int i = 0;
            Array<object> _g = DynamicMapBase_Impl_.orderedKeys<object, object>(this._globalObstacles);
            while (i < _g.length) {
                string k = Runtime.toString(_g[i]);
                ++i;
                object lanes = Reflect.field(this._globalObstacles, k);
                // Each obstacle key is parsed as the column x.
                Runtime.setField_f(r, "x", 120, (double)Std.parseInt(k).value);
                int j = 0;
                Array<object> _g1 = DynamicMapBase_Impl_.orderedKeys<object, int>(lanes);
                while (j < _g1.length) {
                    string l = Runtime.toString(_g1[j]);
                    ++j;
                    int h = Runtime.toInt(Reflect.field(lanes, l));
                    // maxTop is the lane's end, its start y plus its height; the loop below keeps
                    // the whole rect inside it.
                    int maxTop = Std.parseInt(l).value + h;
                    // Lanes shorter than the rect are skipped outright.
                    if (Runtime.compare(h, (int)Runtime.getField_f(r, "h", 104, true)) < 0) {
                        continue;
                    }
                    Runtime.setField_f(r, "y", 121, (double)Std.parseInt(l).value);
                    // Example: a lane at 10 with height 20 and a rect of height 5 gives maxTop 30,
                    // so y runs from 10 to 25.
                    while (Runtime.compare((int)Runtime.getField_f(r, "y", 121, true), maxTop - (int)Runtime.getField_f(r, "h", 104, true)) <= 0) {
                        ++attempts;
                        // The probe count is shared across all columns and lanes, which caps the
                        // total work of one search.
                        if (attempts >= 33000) {
                            return null;
                        }
                        LinearObstacle item = this.getObstacle(r);
                        if (item == null) {
                            int rectX = (int)Runtime.getField_f(r, "x", 120, true);
                            int rectY = (int)Runtime.getField_f(r, "y", 121, true);
                            int rectW = (int)Runtime.getField_f(r, "w", 119, true);
                            int rectH = (int)Runtime.getField_f(r, "h", 104, true);
                            // A new object is built from r's current values.
                            return new DynamicObject(new int[0], new object[0], new int[] { 104, 119, 120, 121 }, new double[] { rectH, rectW, rectX, rectY });
                        } else {
                            LinearObstacle _obstacle = item;
                            switch (_obstacle.index) {
                                case 0: {
                                    // Index 0 carries no bounds, so the rect moves on by one row.
                                    Runtime.setField_f(r, "y", 121, (double)((int)Runtime.getField_f(r, "y", 121, true) + 1));
                                    break;
                                }
                                case 1: {
                                    object o = _obstacle.@params[0];
                                    // Index 1 carries the blocking bounds. Setting y to their y
                                    // plus h skips every row that would hit the same item.
                                    Runtime.setField_f(r, "y", 121, (double)((int)Runtime.getField_f(o, "y", 121, true) + (int)Runtime.getField_f(o, "h", 104, true)));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when rect is free, and Sky when rect leaves the available squares or the
        /// global obstacle area. Otherwise returns MapObject with the bounds of the first
        /// intersecting item.
        /// </summary>
        public virtual LinearObstacle getObstacle(object rect) {
            if (!globals.context.map.coordsWithinAvailableSquares(rect, this._availableSquares)) {
                return LinearObstacle.Sky;
            }
            if (!globals.context.map.coordsWithinArchGlobalObstacles(rect, this._globalObstacles)) {
                return LinearObstacle.Sky;
            }
            // The square index gives only possible hits; rects_intersect below makes the exact
            // test.
            Array<int> intersectingSquares = globals.context.map.obstacles.get_squareIndex().get_possible_intersects(rect);
            int i_current = 0;
            while (i_current < intersectingSquares.length) {
                int sqIdx = intersectingSquares[i_current++];
                if (!this._itemsCache.exists(sqIdx)) {
                    // A square counts only if storage holds it under this archipelago type;
                    // otherwise null is cached for it.
                    object item = globals.context.storage.has_property("map.archipelagos." + this._archipelagoTypeId + "." + sqIdx) ? globals.context.map.obstacles.getMapItemBoundsById(sqIdx, default(Null<bool>)) : null;
                    this._itemsCache.set(sqIdx, item);
                }
                object bounds = this._itemsCache.get(sqIdx).toDynamic();
                if (bounds == null) {
                } else if (globals.context.map.obstacles.rects_intersect(rect, bounds)) {
                    return LinearObstacle.MapObject(bounds);
                }
            }
            return null;
        }
    }
}
