namespace Bibliotheque_Impression.Facades
{
}
