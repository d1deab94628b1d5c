/* Stand-in of the native achievements bridge that Gestion loads with DllImport("SteamConection").
   It stands in for the store's achievement service: Echo answers its argument, the others answer
   that they succeeded, and PedirLogro writes a line naming the achievement it unlocked. */
#include <stdio.h>
#include <stdbool.h>

int Echo(int echo) { return echo; }
bool PedirInicializacion(void) { return true; }
bool PedirStats(void) { return true; }
void PedirCallbacks(void) { }
void PedirFinalizacion(void) { }

bool PedirLogro(int num)
{
	printf("Logro %d desbloqueado\n", num);
	fflush(stdout);
	return true;
}
