namespace PelviRen
{
} // namespace PelviRen
