#!/bin/sh
# Stand-in for a bank's SFTP server: Debian's sshd (openssh-server) in the foreground on 127.0.0.1:PORT with its own
# configuration in DIR, serving internal-sftp only. The users come as NAME:PASSWORD arguments; sshd reads them from
# files in DIR through nss_wrapper (libnss-wrapper), so no system user is made. The public keys in DIR/authorized_keys
# let any of them in. Their files stand in DIR/root. As root, sshd locks them in there ("/name/ToBank" is then
# DIR/root/name/ToBank): DIR and its parents must then belong to root and be writable by no one else (not under /tmp).
# Start: stubs/sshd/sftpd.sh /run/ci3sftp 2222 bank20:Secret1 &   stop: kill %1.   Log: DIR/sshd.log
set -e
dir=$(realpath -m "$1"); port=$2; shift 2
mkdir -p "$dir/root"; touch "$dir/authorized_keys"
[ -f "$dir/host_key" ] || ssh-keygen -q -t ed25519 -N "" -f "$dir/host_key"
home=$dir/root; chroot=none
if [ "$(id -u)" = 0 ]; then mkdir -p /run/sshd; home=/; chroot=$dir/root; fi
cp /etc/passwd "$dir/passwd"; cp /etc/group "$dir/group"; : > "$dir/shadow"
for user in "$@"; do
    echo "${user%%:*}:x:$(id -u):$(id -g)::$home:/bin/sh" >> "$dir/passwd"
    echo "${user%%:*}:$(openssl passwd -6 "${user#*:}"):::::::" >> "$dir/shadow"
done
cat > "$dir/sshd_config" <<END
ListenAddress 127.0.0.1
Port $port
HostKey $dir/host_key
PidFile $dir/sshd.pid
AuthorizedKeysFile $dir/authorized_keys
StrictModes no
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
PermitRootLogin yes
ChrootDirectory $chroot
ForceCommand internal-sftp
Subsystem sftp internal-sftp
END
export LD_PRELOAD="$(ls /usr/lib/*/libnss_wrapper.so | head -1)" NSS_WRAPPER_PASSWD="$dir/passwd" NSS_WRAPPER_GROUP="$dir/group" NSS_WRAPPER_SHADOW="$dir/shadow"
exec /usr/sbin/sshd -D -E "$dir/sshd.log" -f "$dir/sshd_config"
