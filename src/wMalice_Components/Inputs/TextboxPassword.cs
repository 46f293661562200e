namespace wMalice_Components.Inputs;

/// <summary>
/// Zone de saisie d'un mot de passe.
/// </summary>
public class TextboxPassword : Textbox
{
   protected override string InputType => "password";
}
