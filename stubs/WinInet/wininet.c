/* Stand-in for wininet.dll's InternetGetConnectedState (Windows Internet API): tells whether this
   machine has a network connection, that is a network interface other than loopback that is up. */
#include <stddef.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>

#define INTERNET_CONNECTION_LAN 2

/* Declared by its caller as (int Description, int ReservedValue) returning Boolean. */
int InternetGetConnectedState(int description, int reserved)
{
    struct ifaddrs *list, *ifa;
    int connected = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (ifa = list; ifa != NULL; ifa = ifa->ifa_next)
    {
        if (ifa->ifa_addr == NULL || (ifa->ifa_addr->sa_family != AF_INET && ifa->ifa_addr->sa_family != AF_INET6))
            continue;
        if ((ifa->ifa_flags & IFF_UP) && (ifa->ifa_flags & IFF_RUNNING) && !(ifa->ifa_flags & IFF_LOOPBACK))
            connected = INTERNET_CONNECTION_LAN;
    }
    freeifaddrs(list);
    return connected != 0;
}
