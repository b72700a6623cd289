using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using PigeonCoopToolkit.Navmesh2D;
using UnityEngine;
using Xunit;

/// <summary>
/// The stand-ins for HOTween, the splines, Navmesh2D and the TexturePacker animation, run on the stand-in engine's frames.
/// </summary>
public class StandInTests
{
	public StandInTests()
	{
		Engine.Reset();
	}

	class Holder : MonoBehaviour
	{
		public float alpha = 0f;
		public float size { get; set; } = 10f;
		public bool waited;
		public int hits;

		public IEnumerator Wait( Tweener tweener )
		{
			yield return StartCoroutine( tweener.WaitForCompletion() );
			waited = true;
		}

		void Hit()
		{
			hits++;
		}
	}

	[Fact]
	public void ATweenMovesItsTargetOverTheFramesAndCallsBackWhenDone()
	{
		GameObject go = new GameObject( "Mover" );
		Holder holder = go.AddComponent<Holder>();
		HOTween.To( go.transform, 1f, new TweenParms().Prop( "position", new Vector3( 60f, 0f, 0f ) ).Ease( EaseType.Linear ) );
		bool completed = false;
		Tweener fade = HOTween.To( holder, 0.5f, new TweenParms().Prop( "alpha", 1 ).Ease( EaseType.Linear ).OnComplete( () => completed = true ) );
		holder.StartCoroutine( holder.Wait( fade ) );

		Engine.RunFrames( 15 );
		Assert.InRange( go.transform.position.x, 14.9f, 15.1f );
		Assert.InRange( holder.alpha, 0.49f, 0.51f );
		Assert.True( Engine.RunUntil( () => completed, 30 ) );
		Assert.Equal( 1f, holder.alpha );
		Assert.True( fade.isComplete && fade.isEmpty );
		Engine.RunFrames( 1 );
		Assert.True( holder.waited );
		Engine.RunFrames( 40 );
		Assert.Equal( 60f, go.transform.position.x, 3 );
		Assert.Empty( Engine.Exceptions );
	}

	[Fact]
	public void LoopsSequencesDelaysAndTheUnscaledClock()
	{
		Holder holder = new GameObject( "Holder" ).AddComponent<Holder>();
		int steps = 0;
		HOTween.To( holder, 0.5f, new TweenParms().Prop( "size", 20f ).Loops( 2, LoopType.Yoyo ).OnStepComplete( () => steps++ ) );
		Engine.RunFrames( 61 );
		Assert.Equal( 10f, holder.size, 3 );
		Assert.Equal( 2, steps );

		Sequence sequence = new Sequence();
		sequence.Append( HOTween.To( holder, 0.2f, new TweenParms().Prop( "alpha", 1f ) ) );
		sequence.Append( HOTween.To( holder, 0.8f, new TweenParms().Prop( "alpha", 0f ) ) );
		sequence.autoKillOnComplete = false;
		Engine.RunFrames( 5 );
		Assert.Equal( 0f, holder.alpha );
		sequence.Play();
		Engine.RunFrames( 12 );
		Assert.Equal( 1f, holder.alpha, 2 );
		Engine.RunFrames( 50 );
		Assert.True( sequence.isComplete );
		Assert.Equal( 0f, holder.alpha );
		sequence.Restart();
		Engine.RunFrames( 6 );
		Assert.InRange( holder.alpha, 0.3f, 0.99f );

		Time.timeScale = 0f;
		holder.size = 10f;
		Tweener unscaled = HOTween.To( holder, 0.5f, new TweenParms().Prop( "alpha", 5f ).Delay( 0.5f ).UpdateType( UpdateType.TimeScaleIndependentUpdate ) );
		HOTween.To( holder, 0.5f, new TweenParms().Prop( "size", 99f ) );
		Engine.RunFrames( 30 );
		Assert.Equal( 10f, holder.size );
		Assert.True( Engine.RunUntil( () => unscaled.isComplete, 40 ) );
		Assert.Equal( 5f, holder.alpha );
		Assert.Equal( 10f, holder.size );
	}

	[Fact]
	public void PausedTweensFollowAnotherClockAndPluginsMoveOneAxisOrAPath()
	{
		GameObject go = new GameObject( "Bullet" );
		Tweener x = HOTween.To( go.transform, 1f, new TweenParms().Prop( "position", new PlugVector3X( 30f ) ).Ease( EaseType.Linear ).Pause() );
		Tweener y = HOTween.To( go.transform, 1f, new TweenParms().Prop( "position", new PlugVector3Y( 60f ) ).Ease( EaseType.Linear ).Pause() );
		Engine.RunFrames( 10 );
		Assert.Equal( Vector3.zero, go.transform.position );
		x.Update( 0.5f );
		y.Update( 0.5f );
		Assert.Equal( new Vector3( 15f, 30f, 0f ), go.transform.position );
		x.Update( 0.5f, true );
		Assert.True( x.isComplete );

		go.transform.position = Vector3.zero;
		HOTween.To( go.transform, 1f, new TweenParms().Prop( "position", new PlugVector3Path( new[] { new Vector3( 60f, 0f, 0f ), new Vector3( 60f, 60f, 0f ) }, EaseType.Linear ) ) );
		Engine.RunFrames( 30 );
		Assert.InRange( ( go.transform.position - new Vector3( 60f, 0f, 0f ) ).magnitude, 0f, 3f );
		Engine.RunFrames( 31 );
		Assert.Equal( new Vector3( 60f, 60f, 0f ), go.transform.position );

		go.transform.localScale = Vector3.one;
		HOTween.From( go.transform, 0.5f, new TweenParms().Prop( "localScale", Vector3.zero ) );
		Assert.Equal( Vector3.zero, go.transform.localScale );
		Engine.RunFrames( 31 );
		Assert.Equal( Vector3.one, go.transform.localScale );

		HOTween.To( go.transform, 1f, "position", Vector3.one );
		Object.Destroy( go );
		Engine.RunFrames( 2 );
		Assert.Empty( HOTween.GetTweenersByTarget( go.transform, true ) );
		Assert.Empty( Engine.Exceptions );
	}

	[Fact]
	public void ASplineGivesPointsAndDirectionsByDistanceAlongItsControlPoints()
	{
		UniSplineComponent path = new GameObject( "path0" ).AddComponent<UniSplineComponent>();
		path.controlPoints = new List<Vector3> { Vector3.zero, new Vector3( 100f, 0f, 0f ), new Vector3( 100f, 100f, 0f ) };
		BaseSpline spline = path.Spline;
		Assert.InRange( spline.Length, 195f, 215f );

		BaseSpline.SplineIterator iterator = spline.GetIterator();
		Assert.Equal( 0f, iterator.GetOffsetPercent() );
		Assert.Equal( Vector3.zero, iterator.GetPosition() );
		iterator.SetOffset( spline.Length * 2f );
		Assert.Equal( 1f, iterator.GetOffsetPercent() );
		Assert.Equal( new Vector3( 100f, 100f, 0f ), iterator.GetPosition() );
		Assert.InRange( ( iterator.GetTangent() - Vector3.up ).magnitude, 0f, 0.05f );

		path.transform.position = new Vector3( 10f, 0f, 0f );
		iterator.SetTransform( path.transform );
		Assert.Equal( new Vector3( 110f, 100f, 0f ), iterator.GetPosition() );
		Assert.Equal( new Vector2( 110f, 100f ), path.GerExitIndicatorPoint() );

		path.controlPoints.Add( new Vector3( 0f, 100f, 0f ) );
		Assert.True( path.Spline.Length > spline.Length );
	}

	[Fact]
	public void TheNavMeshFindsAWalkablePathAroundAnObstruction()
	{
		NavMesh2DBehaviour navMesh = new GameObject( "NavMesh" ).AddComponent<NavMesh2DBehaviour>();
		GameObject walkable = new GameObject( "Walkable" );
		walkable.transform.parent = navMesh.transform;
		walkable.AddComponent<PolygonCollider2D>().points = new[] { new Vector2( 0f, 0f ), new Vector2( 200f, 0f ), new Vector2( 200f, 200f ), new Vector2( 0f, 200f ) };
		GameObject wall = new GameObject( "Wall" );
		wall.transform.parent = navMesh.transform;
		wall.layer = 8;
		wall.AddComponent<PolygonCollider2D>().points = new[] { new Vector2( 50f, -10f ), new Vector2( 150f, -10f ), new Vector2( 150f, 150f ), new Vector2( 50f, 150f ) };
		navMesh.GenerationInformation.ObstructionColliderLayer = 1 << 8;

		NavMesh2D.Awake();
		Assert.Same( navMesh, NavMesh2D.GetNavMeshObject() );
		Assert.NotNull( navMesh.ClosestNodeTo( new Vector2( 21f, 33f ) ) );
		Assert.Null( navMesh.ClosestNodeTo( new Vector2( 100f, 100f ) ) );
		Assert.Null( navMesh.ClosestNodeTo( new Vector2( -50f, 10f ) ) );

		List<Vector2> route = NavMesh2D.GetSmoothedPath( new Vector2( 20f, 20f ), new Vector2( 180f, 20f ) );
		Assert.Equal( new Vector2( 180f, 20f ), route[route.Count - 1] );
		Vector2 from = new Vector2( 20f, 20f );
		foreach( Vector2 to in route )
		{
			for( int i = 0; i <= 20; i++ )
			{
				Vector2 p = Vector2.Lerp( from, to, i / 20f );
				Assert.False( p.x > 51f && p.x < 149f && p.y < 149f, "the route crosses the wall at " + p );
			}
			from = to;
		}
		Assert.Single( NavMesh2D.GetSmoothedPath( new Vector2( 20f, 20f ), new Vector2( 20f, 180f ) ) );
		Assert.Empty( NavMesh2D.GetSmoothedPath( new Vector2( 20f, 20f ), new Vector2( 20f, 20f ) ) );
		Assert.Null( NavMesh2D.GetSmoothedPath( new Vector2( 20f, 20f ), new Vector2( 100f, 100f ) ) );
	}

	[Fact]
	public void ATexturePackerAnimationPlaysItsFramesAndFiresItsFrameEvents()
	{
		GameObject go = new GameObject( "Tap" );
		TexturePackerAnimation animation = go.AddComponent<TexturePackerAnimation>();
		TexturePackerFrameEvent frameEvent = go.AddComponent<TexturePackerFrameEvent>();
		frameEvent.frame = 2;
		frameEvent.message = "Hit";
		Holder receiver = go.AddComponent<Holder>();
		animation.sheet = new TextAsset( "{\"frames\":{\"tap_003.png\":{},\"tap_001.png\":{},\"tap_002.png\":{},\"other_1.png\":{}}}" );
		animation.defaultAnimation = "tap_";

		bool done = false;
		animation.Play( null, () => done = true );
		Assert.Equal( "tap_001.png", animation.currentFrame );
		Assert.True( Engine.RunUntil( () => done, 10 ) );
		Assert.Equal( 1, receiver.hits );

		frameEvent.enabled = false;
		animation.Play( null, null );
		Engine.RunFrames( 10 );
		Assert.Equal( 1, receiver.hits );
		TexturePackerParserAdaptor.ClearCache();
	}
}
