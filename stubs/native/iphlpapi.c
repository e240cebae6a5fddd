/*
 * Stand-in for GetAdaptersInfo of Windows' iphlpapi.dll, which AdapterInfo (006 Class1.cs) calls.
 * Fills Windows' IP_ADAPTER_INFO records (DWORD/UINT 32-bit, pointers and time_t 64-bit, as in a
 * 64-bit Windows process) from this machine's interfaces: every interface with a 6-byte hardware
 * address, loopback left out as Windows does. Built as libiphlpapi.so by stubs/Stubs.csproj.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <net/if_arp.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <sys/ioctl.h>
#include <sys/socket.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define ERROR_SUCCESS 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BUFFER_OVERFLOW 111
#define ERROR_NO_DATA 232
#define MIB_IF_TYPE_ETHERNET 6
#define IF_TYPE_IEEE80211 71

typedef struct { char String[16]; } IP_ADDRESS_STRING;

typedef struct _IP_ADDR_STRING {
	struct _IP_ADDR_STRING *Next;
	IP_ADDRESS_STRING IpAddress;
	IP_ADDRESS_STRING IpMask;
	uint32_t Context;
} IP_ADDR_STRING;

typedef struct _IP_ADAPTER_INFO {
	struct _IP_ADAPTER_INFO *Next;
	uint32_t ComboIndex;
	char AdapterName[256 + 4];
	char Description[128 + 4];
	uint32_t AddressLength;
	uint8_t Address[8];
	uint32_t Index;
	uint32_t Type;
	uint32_t DhcpEnabled;
	IP_ADDR_STRING *CurrentIpAddress;
	IP_ADDR_STRING IpAddressList;
	IP_ADDR_STRING GatewayList;
	IP_ADDR_STRING DhcpServer;
	int32_t HaveWins;
	IP_ADDR_STRING PrimaryWinsServer;
	IP_ADDR_STRING SecondaryWinsServer;
	int64_t LeaseObtained;
	int64_t LeaseExpires;
} IP_ADAPTER_INFO;

static void set_addr(IP_ADDR_STRING *a, const struct sockaddr *ip, const struct sockaddr *mask)
{
	strcpy(a->IpAddress.String, "0.0.0.0");
	strcpy(a->IpMask.String, "0.0.0.0");
	if (ip)
		inet_ntop(AF_INET, &((const struct sockaddr_in *)ip)->sin_addr, a->IpAddress.String, 16);
	if (mask)
		inet_ntop(AF_INET, &((const struct sockaddr_in *)mask)->sin_addr, a->IpMask.String, 16);
}

/* Default gateway of an interface from the kernel's IPv4 route table, or 0. */
static uint32_t gateway_of(const char *ifname)
{
	char line[256], name[IF_NAMESIZE + 1];
	unsigned int dest, gw, flags;
	uint32_t found = 0;
	FILE *f = fopen("/proc/thread-self/net/route", "r");
	if (!f)
		f = fopen("/proc/net/route", "r");
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f))
		if (sscanf(line, "%16s %x %x %x", name, &dest, &gw, &flags) == 4
		    && dest == 0 && (flags & 0x2) && strcmp(name, ifname) == 0)
			found = gw;
	fclose(f);
	return found;
}

static int has_lease(const char *ifname, unsigned int index)
{
	char p[128];
	snprintf(p, sizeof p, "/var/lib/dhcp/dhclient.%s.leases", ifname);
	if (access(p, F_OK) == 0)
		return 1;
	snprintf(p, sizeof p, "/run/systemd/netif/leases/%u", index);
	return access(p, F_OK) == 0;
}

/* Fills out (when not NULL) and returns the number of adapters and of extra addresses. */
static int collect(IP_ADAPTER_INFO *out, IP_ADDR_STRING *extra, int *nextra)
{
	struct if_nameindex *names = if_nameindex(), *n;
	struct ifaddrs *ifa = NULL, *a;
	int s = socket(AF_INET, SOCK_DGRAM, 0), count = 0;
	*nextra = 0;
	if (!names || s < 0 || getifaddrs(&ifa) != 0) {
		if (names) if_freenameindex(names);
		if (s >= 0) close(s);
		return -1;
	}
	for (n = names; n->if_index != 0; n++) {
		struct ifreq r;
		memset(&r, 0, sizeof r);
		strncpy(r.ifr_name, n->if_name, IF_NAMESIZE - 1);
		if (ioctl(s, SIOCGIFFLAGS, &r) != 0 || (r.ifr_flags & IFF_LOOPBACK))
			continue;
		if (ioctl(s, SIOCGIFHWADDR, &r) != 0 || r.ifr_hwaddr.sa_family != ARPHRD_ETHER)
			continue;
		if (out) {
			IP_ADAPTER_INFO *p = &out[count];
			IP_ADDR_STRING *last = &p->IpAddressList;
			char path[64];
			uint32_t gw = gateway_of(n->if_name);
			struct sockaddr_in g;
			int first = 1;
			memset(p, 0, sizeof *p);
			p->Index = p->ComboIndex = n->if_index;
			strncpy(p->AdapterName, n->if_name, sizeof p->AdapterName - 1);
			strncpy(p->Description, n->if_name, sizeof p->Description - 1);
			p->AddressLength = 6;
			memcpy(p->Address, r.ifr_hwaddr.sa_data, 6);
			snprintf(path, sizeof path, "/sys/class/net/%s/wireless", n->if_name);
			p->Type = access(path, F_OK) == 0 ? IF_TYPE_IEEE80211 : MIB_IF_TYPE_ETHERNET;
			p->DhcpEnabled = has_lease(n->if_name, n->if_index);
			set_addr(&p->IpAddressList, NULL, NULL);
			for (a = ifa; a; a = a->ifa_next) {
				if (!a->ifa_addr || a->ifa_addr->sa_family != AF_INET || strcmp(a->ifa_name, n->if_name) != 0)
					continue;
				if (!first) {
					last->Next = &extra[*nextra];
					last = last->Next;
					memset(last, 0, sizeof *last);
				}
				set_addr(last, a->ifa_addr, a->ifa_netmask);
				if (!first)
					(*nextra)++;
				first = 0;
			}
			memset(&g, 0, sizeof g);
			g.sin_family = AF_INET;
			g.sin_addr.s_addr = gw;
			set_addr(&p->GatewayList, (struct sockaddr *)&g, NULL);
			set_addr(&p->DhcpServer, NULL, NULL);
			set_addr(&p->PrimaryWinsServer, NULL, NULL);
			set_addr(&p->SecondaryWinsServer, NULL, NULL);
			if (count > 0)
				out[count - 1].Next = p;
		} else {
			int k = 0;
			for (a = ifa; a; a = a->ifa_next)
				if (a->ifa_addr && a->ifa_addr->sa_family == AF_INET && strcmp(a->ifa_name, n->if_name) == 0)
					k++;
			if (k > 1)
				*nextra += k - 1;
		}
		count++;
	}
	freeifaddrs(ifa);
	if_freenameindex(names);
	close(s);
	return count;
}

uint32_t GetAdaptersInfo(IP_ADAPTER_INFO *pAdapterInfo, uint32_t *pOutBufLen)
{
	int nextra, count;
	uint32_t need;
	if (!pOutBufLen)
		return ERROR_INVALID_PARAMETER;
	count = collect(NULL, NULL, &nextra);
	if (count <= 0)
		return ERROR_NO_DATA;
	need = count * sizeof(IP_ADAPTER_INFO) + nextra * sizeof(IP_ADDR_STRING);
	if (!pAdapterInfo || *pOutBufLen < need) {
		*pOutBufLen = need;
		return ERROR_BUFFER_OVERFLOW;
	}
	/* interfaces may come or go between the two calls */
	if (collect(NULL, NULL, &nextra) != count)
		return ERROR_BUFFER_OVERFLOW;
	collect(pAdapterInfo, (IP_ADDR_STRING *)(pAdapterInfo + count), &nextra);
	return ERROR_SUCCESS;
}
