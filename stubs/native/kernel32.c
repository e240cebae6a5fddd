/*
 * Stand-in for LocalAlloc and LocalFree of Windows' kernel32.dll, which AdapterInfo (006 Class1.cs)
 * calls around GetAdaptersInfo. Fixed memory only; LMEM_ZEROINIT zero-fills. Sizes are taken as the
 * caller declares them (32-bit). Built as libkernel32.so by stubs/Stubs.csproj.
 */
#include <stdint.h>
#include <stdlib.h>

#define LMEM_ZEROINIT 0x40

void *LocalAlloc(uint32_t uFlags, uint32_t uBytes)
{
	return (uFlags & LMEM_ZEROINIT) ? calloc(1, uBytes ? uBytes : 1) : malloc(uBytes ? uBytes : 1);
}

void *LocalFree(void *hMem)
{
	free(hMem);
	return NULL;
}
