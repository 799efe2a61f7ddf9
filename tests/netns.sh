#!/usr/bin/env bash
# Two network namespaces joined by a veth pair, so the UDP search (a broadcast) and Modbus TCP run
# between the program (tordetix-prog, 10.77.0.1) and the simulator (tordetix-sim, 10.77.0.2)
# without leaving this machine. The program's host name resolves to its own address there.
set -euo pipefail
ip netns list | grep -q '^tordetix-prog' && exit 0
ip netns add tordetix-prog
ip netns add tordetix-sim
ip link add tordetix0 netns tordetix-prog type veth peer name tordetix1 netns tordetix-sim
ip -n tordetix-prog addr add 10.77.0.1/24 dev tordetix0
ip -n tordetix-sim addr add 10.77.0.2/24 dev tordetix1
for ns in tordetix-prog tordetix-sim; do ip -n $ns link set lo up; done
ip -n tordetix-prog link set tordetix0 up
ip -n tordetix-sim link set tordetix1 up
ip -n tordetix-prog route add 255.255.255.255 dev tordetix0
mkdir -p /etc/netns/tordetix-prog
printf '127.0.0.1 localhost\n10.77.0.1 %s\n' "$(hostname)" > /etc/netns/tordetix-prog/hosts
