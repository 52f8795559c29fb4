/*
 * Moves linearly between two points while adding a parabolic height offset; the instance only
 * stores the parameters for the static function.
 */
using System;
using UnityEngine;

public class ParabolicCurve {
    Vector3 _startPoint;
    Vector3 _endPoint;
    Single _height;

    public ParabolicCurve(Vector3 startPoint, Vector3 endPoint, Single height) {
        _startPoint = startPoint;
        _endPoint = endPoint;
        _height = height;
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

    public static Vector3 CurveFunction(Vector3 startPoint, Vector3 endPoint, Single height, Single t) {
        var linearMove = Vector3.Lerp(startPoint, endPoint, t);
        var q = t * 2f - 1;
        // 1 - q² is 0 at t = 0 and at t = 1, and 1 at t = 0.5; at t = 0.25, q = -0.5, which adds
        // 0.75 × height.
        linearMove.y += (1 - q * q) * height;
        return linearMove;
    }

    public Vector3 Evaluate(Single t) {
        return CurveFunction(_startPoint, _endPoint, _height, t);
    }
}
