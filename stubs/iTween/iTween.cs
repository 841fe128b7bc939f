// Stand-in for the iTween animation library: MoveTo, ScaleTo and RotateTo take the object to the
// value over the given time (linear, scaled time).
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Scale, Rotate }

    Kind kind;
    Vector3 from, to;
    float duration, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time) => Add(target, Kind.Move, position, time);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Add(target, Kind.Scale, scale, time);
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => Add(target, Kind.Rotate, rotation, time);

    /// <summary>A new tween replaces the running one of the same kind.</summary>
    static void Add(GameObject target, Kind kind, Vector3 to, float time)
    {
        foreach (var running in target.components.ToArray())
            if (running is iTween tween && tween.kind == kind) DestroyImmediate(tween);
        var added = target.AddComponent<iTween>();
        added.kind = kind;
        added.from = added.Value;
        added.to = to;
        added.duration = time;
    }

    Vector3 Value
    {
        get => kind == Kind.Move ? transform.position : kind == Kind.Scale ? transform.localScale : transform.eulerAngles;
        set
        {
            if (kind == Kind.Move) transform.position = value;
            else if (kind == Kind.Scale) transform.localScale = value;
            else transform.eulerAngles = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = elapsed + 1e-4f >= duration ? 1 : elapsed / duration;
        Value = Vector3.Lerp(from, to, t);
        if (t >= 1) Destroy(this);
    }
}
