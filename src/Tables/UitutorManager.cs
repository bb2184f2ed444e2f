/// <summary>
/// Holds uitutor rows from Config/uitutor.txt, keyed by each row's first-column integer.
/// </summary>
public class UitutorManager : ConfigTable<UitutorManager, UitutorModel>
{
}
