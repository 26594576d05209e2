/*
 * Wraps an entity around a Farseer body built from the prefab's "PHYSICS" record: mass, origin,
 * body type and, for polygons, the outline. Pose changes made through the entity's setters are
 * pushed into the body as deltas, while each update copies the simulated pose back into the
 * entity, keeping the two in step. Collision settings and resizes fan out to every geom on the
 * body.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;
using RenvoLix;

namespace Strength_In_Arms
{
	public class Entity_Physic : Entity
	{
		protected PhysicsSimulator physics;
		public Body body;
		public System.Collections.Generic.List<Geom> geoms;
		
		private bool _IsSensor;
		protected bool IsSensor
		{
			get
			{
				return _IsSensor;
			}
			set
			{
				_IsSensor = value;
				// A sensor has collision response switched off on each geom, so it is not pushed
				// by contacts.
				foreach(Geom geom in geoms)
				{
					geom.CollisionResponseEnabled = !value;
				}
			}
		}
		
		private CollisionCategory _category;
		protected CollisionCategory category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
				foreach(Geom geom in geoms)
				{
					geom.CollisionCategories = value;
				}
			}
		}
		private CollisionCategory _collideswith;
		protected CollisionCategory collideswith
		{
			get
			{
				return _collideswith;
			}
			set
			{
				_collideswith = value;
				foreach(Geom geom in geoms)
				{
					geom.CollidesWith = value;
				}
			}
		}
		
		public override Vector2 position {
			set {
				// Only the difference is added to the body, so the body keeps any offset it has
				// from the entity position.
				body.Position += value - position;
				base.position = value;
			}
		}
		public override Vector2 size {
			get {
				return base.size;
			}
			set {
				// Vertices are scaled by the ratio of new to old size: going from (64,32) to
				// (128,32) gives (2,1), doubling every vertex x.
				Vector2 ratio = value/size;
				foreach (Geom geom in geoms)
				{
					geom.LocalVertices.Scale (ref ratio);
					geom.WorldVertices.Scale (ref ratio);
				}
				base.size = value;
			}
		}
		
		public override float rotation {
			set {
				body.Rotation += value - rotation;
				base.rotation = value;
			}
		}
		
		public Entity_Physic (Screen_Physic screen, Entity parent, int prefab) : base(screen, parent, prefab)
		{
			physics = screen.physics;
			geoms = new System.Collections.Generic.List<Geom>();
			
			string[] s = PrefabManager.getPrefab(prefab, "PHYSICS");
			float mass = float.Parse(s[0], CultureInfo.InvariantCulture);
			Vector2 origin = Helper.parseV2(s[1]);
			
			switch(int.Parse(s[2]))
			{
			#region Polygon
			case (int)Body_Type.POLYGON:
				body = BodyFactory.Instance.CreateBody(physics, mass, 0.1f);
				
				// Polygons are separated by '|' and their points by '\\'; points are fractions of
				// the entity size, so (1, 0.5) on a 64x32 entity becomes (64, 16).
				string[] polygons = s[3].Split('|');
				foreach(string polygon in polygons)
				{
					string[] span = polygon.Split ('\\');
					Vector2[] positions = new Vector2[span.Length];
					for(int i = 0; i < span.Length; i++)
					{
						positions[i] = Helper.parseV2(span[i]) * size;
					}
					Vertices vertices = new Vertices (ref positions);
					Vector2 centroid = vertices.GetCentroid();
					// The offset is the centroid minus the origin fraction of the size: a 64x64
					// square has centroid (32,32), so origin (0.5,0.5) gives no offset and origin
					// (0,0) gives (32,32).
					Vector2 vorigin = centroid - (size * origin);
					
					geoms.Add(GeomFactory.Instance.CreatePolygonGeom(physics, body, vertices, vorigin, 0, 0));
				}
				break;
			#endregion
			#region Circle
			case (int)Body_Type.CIRCLE:
				body = BodyFactory.Instance.CreateCircleBody(physics, size.X / 2, mass);
				// Radius is half the width, with 10 edges and an offset of size times (0.5 minus
				// origin), which is zero for a centred origin.
				geoms.Add(GeomFactory.Instance.CreateCircleGeom(physics, body, size.X / 2, 10, size * (Vector2.One / 2 - origin), 0));
				break;
			#endregion
			#region Rectangle
			case (int)Body_Type.RECTANGLE:
				body = BodyFactory.Instance.CreateRectangleBody(physics, size.X , size.Y, mass);
				// Eight points, corners and edge midpoints, run from (0,0) to size and are offset
				// the same way as the polygon case.
				Vector2[] rectangle = 
				{
					new Vector2(0, 0),
					new Vector2(size.X / 2, 0),
					new Vector2(size.X, 0),
					new Vector2(size.X, size.Y / 2),
					new Vector2(size.X, size.Y),
					new Vector2(size.X / 2, size.Y),
					new Vector2(0, size.Y),
					new Vector2(0, size.Y / 2),
				};
				Vertices v = new Vertices(ref rectangle);
				Vector2 center = v.GetCentroid();
				Vector2 o = center - (size * origin);
				geoms.Add(GeomFactory.Instance.CreatePolygonGeom(physics, body, v, o, 0, 0));
				break;
			#endregion
			}
			
			body.LinearDragCoefficient = 0;
			// UserData points back to this entity so code holding only the body can reach it.
			body.UserData = this;
		}
		
		//Inherited
		public override void delete ()
		{
			body.Dispose ();
			
			base.delete ();
		}
		
		public Body getBody()
		{
			return body;
		}
		
		public override Vector2 getNearestPoint (Vector2 point)
		{
			// mindist starts null; the lifted < is false against null, so the == null test accepts
			// the first geom. With no geoms the result stays Vector2.Zero.
			float? mindist = null;
			Vector2 ret = Vector2.Zero;
			foreach(Geom geom in geoms)
			{
				// The point is moved into the geom's unrotated frame around geom.Position, its
				// nearest point found there, then rotated back by the body rotation and returned
				// to world space.
				Vector2 local = Helper.rotate(point - geom.Position, -body.Rotation);
				Vector2 near = Helper.rotate(geom.GetNearestPoint(ref local), body.Rotation) + geom.Position;
				float length = Vector2.Distance(point, near);
				if(length < mindist || mindist == null)
				{
					mindist = length;
					ret = near;
				}
			}
			return ret;
		}
		
		public override bool update (long ms)
		{
			// Writing to base bypasses the overridden setters, so the simulated pose is copied in
			// without being pushed back to the body as a delta.
			base.position = body.Position;
			base.rotation = body.Rotation;
			// An entity whose y passes half the screen's bounds height is killed.
			if(position.Y > screen.bounds.Y / 2)
			{
				base.kill();
			}
			return base.update (ms);
		}
	}
}
