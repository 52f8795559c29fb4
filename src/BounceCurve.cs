/*
 * Computes a position along a series of shrinking parabolic hops between two points and hands each
 * hop's shape to ParabolicCurve.CurveFunction; the instance only stores the parameters.
 */
using System;
using UnityEngine;

public class BounceCurve {
    Vector3 _startPoint;
    Vector3 _endPoint;
    Single _height;
    Int32 _bounceCount;
    Single _bounciness;

    public BounceCurve(Vector3 startPoint, Vector3 endPoint, Single height, Int32 bounceCount, Single bounciness) {
        _startPoint = startPoint;
        _endPoint = endPoint;
        _height = height;
        _bounceCount = bounceCount;
        _bounciness = bounciness;
    }

    public Vector3 startPoint {
        get{ return _startPoint; }
        set{ _startPoint = value; }
    }

    public Vector3 endPoint {
        get{ return _endPoint; }
        set{ _endPoint = value; }
    }

    public Single height {
        get{ return _height; }
        set{ _height = value; }
    }

    public Int32 bounceCount {
        get{ return _bounceCount; }
        set{ _bounceCount = value; }
    }

    public Single bounciness {
        get{ return _bounciness; }
        set{ _bounciness = value; }
    }

    public static Vector3 CurveFunction(Vector3 startPoint, Vector3 endPoint, Single height, Int32 bounceCount, Single bounciness, Single t) {
        // This is the sum of bounciness^i over the hops, and hop i covers bounciness^i/sum of the
        // distance: with 2 hops at 0.5 the sum is 1.5, giving 2/3 and 1/3.
        Single sum = (Mathf.Pow(bounciness, bounceCount) - 1) / (bounciness - 1);
        Single segmentStart = 0, segmentEnd = 0, startRate = 0, endRate = 0;
        for (var i = 0; i < bounceCount; ++i) {
            var bounceScale = Mathf.Pow(bounciness, i);
            segmentStart = segmentEnd;
            segmentEnd += 1.0f / bounceCount;
            startRate = endRate;
            endRate += bounceScale / sum;
            if (t <= segmentEnd) {
                var bounceStart = Vector3.Lerp(startPoint, endPoint, startRate);
                var bounceEnd = Vector3.Lerp(startPoint, endPoint, endRate);
                // The first hop keeps the start height, and every hop lands at the end height.
                if (i <= 0) {
                    bounceEnd.y = endPoint.y;
                }
                else {
                    bounceStart.y = endPoint.y;
                    bounceEnd.y = endPoint.y;
                }
                // Maps t into 0..1 inside this hop, so each hop gets equal time; in the two-hop
                // example t = 0.75 gives 0.5, the apex of a hop half as high.
                var time = (t - segmentStart) / (1.0f / bounceCount);
                return ParabolicCurve.CurveFunction(bounceStart, bounceEnd, height * bounceScale, time);
            }
        }
        // Reached when t is past the last segment or bounceCount is zero or less.
        return endPoint;
    }

    public Vector3 Evaluate(Single t) {
        return CurveFunction(_startPoint, _endPoint, _height, _bounceCount, _bounciness, t);
    }
}
