namespace AmiLite.HtmlOptions;

/// <summary>
/// Animations animate.css (classe = nom en minuscule initiale).
/// </summary>
public enum WebAnimation
{
   Flip,
   Swing,
}
