/* Stand-in for Ipc2.Connection.dll, the IPC2 bus's native library: it keeps the debug handler
   that the endpoint hands to ixvera_ipc2_set_debug_message_handler. Built by stubs/Stubs.csproj. */
typedef struct
{
    void (*debug_message)(const char *msg, int fatal);
} ixvera_ipc2_debug_callbacks_t;

static ixvera_ipc2_debug_callbacks_t debug_callbacks;

void ixvera_ipc2_set_debug_message_handler(const ixvera_ipc2_debug_callbacks_t *callbacks)
{
    debug_callbacks = *callbacks;
}
