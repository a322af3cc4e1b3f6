/* Stand-in for the G_Api_Server service: the explorer only checks that a process of this name
 * runs, so this program does nothing but wait until it is stopped. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
